using UnityEngine;
using System.Collections;

public class ConfigManager : MonoBehaviour {

	public GameObject GameManager;
	public GameObject SteeringOptions;
	public GameObject BackButton;
	public GameObject AccelMenu;
	public GameObject TouchMenu;
	public GameObject LoadingPop; 
	
	// Use this for initialization
	public void Start () {
	
	GameManager = GameObject.FindGameObjectWithTag("GameController");
	
	}

	/// <summary>
	/// Returns to the steering choice and hides both sub-menus, whichever one was open.
	/// </summary>
	public void Back () {
	SteeringOptions.SetActive(true);
	AccelMenu.SetActive(false);
	TouchMenu.SetActive(false);
	BackButton.SetActive(false);
	}
	
	public void Accel () {
	BackButton.SetActive(true);
	SteeringOptions.SetActive(false);
	AccelMenu.SetActive(true);
	}
	
	public void Touche () {
	BackButton.SetActive(true);
	SteeringOptions.SetActive(false);
	TouchMenu.SetActive(true);
	}


	/// <summary>
	/// Stores touch steering as 1 before the level loads, so the choice is saved first. The
	/// 1.5-second wait leaves the loading popup on screen, then level 4 loads.
	/// </summary>
	public IEnumerator TchCheck (){
	GameManager.SendMessage("StoreSteer", 1);
	LoadingPop.SetActive(true);
	yield return new WaitForSeconds(1.5f);
	GameManager.SendMessage("FiniteLevelLoader", 4);
	}
	
	/// <summary>
	/// Same flow as TchCheck, but stores accelerometer steering as 0.
	/// </summary>
	public IEnumerator AccCheck () {
	GameManager.SendMessage("StoreSteer", (object)0f);
	LoadingPop.SetActive(true);
	yield return new WaitForSeconds(1.5f);
	GameManager.SendMessage("FiniteLevelLoader", 4);
	}
	
}
