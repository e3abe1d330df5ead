/*
 * Handles the in-level HUD, pause and settings menus, and relays choices to the Player and the
 * GameController. Pausing and the steering screen send TimeScaleSet with 0, and resuming sends 1.
 * PhoneSteer and TouchSteer store the mode and route through SteerNum, which sets isAccelerometer,
 * swaps the on-screen visualizers and tells the Player; ToConfig reads isAccelerometer to pick the
 * highlighted option. Tips add up in LevelTip, which Fade and Tip push to the cash display.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

public GameObject GameManager;
public GameObject Player;

public GameObject displayCash;
public GameObject HealthGUI;
public GameObject PauseMenuObj;

public GameObject loadGoo;

public bool MenuIconsOn;
public bool isAccelerometer;

public GameObject ConfigMenu;
public GameObject touchSelect;
public GameObject SteerSelect;

public GameObject audioOff;
public GameObject audioOn;
public bool isMuted;

public float LevelTip;

public GameObject TipVis;

public GameObject TouchVisualizer;
public GameObject BrakeVisualizer;

public GameObject steeringMenu;

public void Start () {
	
	GameManager = GameObject.FindGameObjectWithTag("GameController");
	displayCash = GameObject.FindGameObjectWithTag("DisplayCash");
	
	// HealthGUI stays hidden until Fade sets MenuIconsOn and shows it.
	if(MenuIconsOn == false){
		HealthGUI.SetActive(false);
	}
	
	GameManager.SendMessage("SteerSetting", gameObject);
	
	GameManager.SendMessage("SteerSetting", gameObject);
}

/// <summary>
/// Freezes time and shows the steering menu; StartGame undoes both and applies the chosen
/// sensitivity to the Player and to storage.
/// </summary>
public void ResumeMovement(){
	GameManager.SendMessage("TimeScaleSet", (object)0f);
	steeringMenu.SetActive(true);
}

public void StartGame(float num){
	GameManager.SendMessage("TimeScaleSet", 1);
	steeringMenu.SetActive(false);
	Player.SendMessage("SteerSense", num);
	GameManager.SendMessage("StoreSteerSens", num);
}

public void PauseMenu(){
	GameManager.SendMessage("TimeScaleSet", (object)0f);
	PauseMenuObj.SetActive(true);
	PauseMenuObj.SendMessage("Reset");
}

public void ToConfig(){
	PauseMenuObj.SetActive(false);
	ConfigMenu.SetActive(true);
	
	if(isAccelerometer){
		SteerSelect.SetActive(true);
		touchSelect.SetActive(false);
	}else{
		SteerSelect.SetActive(false);
		touchSelect.SetActive(true);
	}
}

public void Resume(){
	GameManager.SendMessage("TimeScaleSet", 1);
	PauseMenuObj.SetActive(false);
}

public void Restart(){
	loadGoo.SetActive(true);
	GameManager.SendMessage("Skippable");
	GameManager.SendMessage("GameLevelLoader");
}

public void ToGarage(){
	loadGoo.SetActive(true);
	GameManager.SendMessage("FiniteLevelLoader", 4);
}

public void ToMenu(){
	loadGoo.SetActive(true);
	GameManager.SendMessage("FiniteLevelLoader", 2);
}

public void Fade(){
	MenuIconsOn = true;
	displayCash.SetActive(true);
	HealthGUI.SetActive(true);
	displayCash.SendMessage("NumberHere", LevelTip);
	GameManager.SendMessage("Tip", LevelTip);
}

public void SteerNum(float num){
	// 0 means accelerometer steering with the brake visualizer; any other value, such as 1, means
	// touch steering with the touch visualizer.
	if(num == 0){
		isAccelerometer = true;
		TouchVisualizer.SetActive(false);
		BrakeVisualizer.SetActive(true);
		Player.SendMessage("SteerNum", num);
	}else{
		isAccelerometer = false;
		TouchVisualizer.SetActive(true);
		BrakeVisualizer.SetActive(false);
		Player.SendMessage("SteerNum", num);
	}
}

public void SteerSense(float num){
	Player.SendMessage("SteerSense", num);
}

public void PhoneSteer(){
	SteerSelect.SetActive(true);
	touchSelect.SetActive(false);
	GameManager.SendMessage("StoreSteer", (object)0f);
	SteerNum(0);
}

public void TouchSteer(){
	touchSelect.SetActive(true);
	SteerSelect.SetActive(false);
	GameManager.SendMessage("StoreSteer", 1);
	SteerNum(1);
}

public void SteerSens(float num){
	GameManager.SendMessage("StoreSteerSens", num);
	GameManager.SendMessage("SteerSense", gameObject);
}

public void Back(){
	ConfigMenu.SetActive(false);
	PauseMenuObj.SetActive(true);
}

public void Volume(){
	// isMuted starts false, so the first call mutes, sending StoreVolume 0 and Mute.
	isMuted = !isMuted;
	if(isMuted){
		GameManager.SendMessage("StoreVolume", (object)0f);
		ConfigMenu.SendMessage("Mute");
	}else{
		GameManager.SendMessage("StoreVolume", 1);
		ConfigMenu.SendMessage("UnMute");
	}
}

public void Tip(float num){
	// Accumulates: LevelTip 5 plus Tip(2.5) gives 7.5. TipNumber replaces the total instead.
	LevelTip += num;
	
	// Start's FindGameObjectWithTag leaves displayCash null when no active object has the
	// DisplayCash tag, and the display update is then skipped; Fade has no such check.
	if(displayCash != null){
		displayCash.SendMessage("NumberHere", LevelTip);
	}
	
	TipVis.SendMessage("TipEarned");
}

public void TipNumber(float num){
	LevelTip = num;
}

}
