using UnityEngine;
using System.Collections;

public class CutSkipManager : MonoBehaviour {
	
	public GameObject GameManager;
	public float currentLevel = 2; //The level of the game scene the player will be sent back to on replay
	public GameObject skipScreen;
	
	public GameObject audioObject;
	
	public bool skipDiff;
	public float skipLevel;	
	public GameObject skipButton;
	public bool playGameMusic;
	
	public IEnumerator Start () {
	
	GameManager = GameObject.FindGameObjectWithTag("GameController");
	
	// WaitForSeconds uses scaled time, so while the time scale is 0 this 8-second delay stalls.
	yield return new WaitForSeconds(8);
	skipButton.SetActive(true);
	}

		
		public void SkipMenu () {
		// A time scale of 0 freezes the cutscene, and the audio is paused to stay in step.
		GameManager.SendMessage("TimeScaleSet", (object)0f);
		skipScreen.SetActive(true);
		audioObject.SendMessage("PauseSync");
		}
		
		public void Resume () {
		GameManager.SendMessage("TimeScaleSet", 1);
		skipScreen.SetActive(false);
		audioObject.SendMessage("ResumeSync");
		}
		
		public void Restart () {
		GameManager.SendMessage("FiniteLevelLoader", currentLevel);
		}
		
		public void Skip () {
		if (playGameMusic) {
		GameManager.SendMessage("StartMusic");
		}
		
		// By default, skipping loads the next level, e.g. level 2 leads to 3. skipDiff sends the
		// player to skipLevel instead.
		if (!skipDiff) {
		GameManager.SendMessage("FiniteLevelLoader", currentLevel + 1);
		} else {
		GameManager.SendMessage("FiniteLevelLoader", skipLevel);
		}
		}
}
