/*
 * Runs the tutorial level: it registers with the GameController, tracks the steering mode, slows
 * time to show steering and braking hints, and handles the skip button. SlowSteer and SlowBrake
 * set the time scale to 0.05 and show the hint that matches isTouchSteer; Fade restores 1 and
 * hides all four hints. Skip moves the player to PlacePosition, which TutorialOver switches to
 * SkipPos2 so later skips land there. EndLev saves, stops the music and loads scene 8.
 */
using System.Collections;
using UnityEngine;

public class TutorialIntroHandler : MonoBehaviour {

public GameObject Vans;
public GameObject PlayerObj;
public Transform PlacePosition;
public Transform SkipPos2;

public GameObject GameManager;
public GameObject skipButton;
public GameObject skipCheck;

public GameObject camManager;

public GameObject SteeringTut;
public GameObject slowFx;
public GameObject BrakingTut;

public bool isTouchSteer;
public GameObject steerTouchTutorial;
public GameObject brakeTouchTutorial;

public GameObject antiStuck;

public GameObject MenuMan;

public void Start () {
	GameManager = GameObject.FindGameObjectWithTag("GameController");
	GameManager.SendMessage("IntroHandler", gameObject);
	GameManager.SendMessage("SteerSetting", gameObject);
}

public void TutHitOver(){
	GameManager.SendMessage("TutorialOver");
}

public IEnumerator TutorialOver(){
	PlacePosition = SkipPos2;
	PlayerObj.SendMessage("ResumeMovement");
	MenuMan.SendMessage("Fade");
	
	yield return new WaitForSeconds(3);
	
	// The skip button's parent is the object shown and hidden throughout; the button itself is
	// only sent Shrink.
	skipButton.transform.parent.gameObject.SetActive(false);
}

public void SteerNum(float num){
	// 0 selects the accelerometer hints; any other value selects the touch hints.
	if(num == 0){
		isTouchSteer = false;
	} else {
		isTouchSteer = true;
	}
}

public IEnumerator CanSkipPopup(){
	skipButton.transform.parent.gameObject.SetActive(true);
	yield return new WaitForSeconds(2);
	skipButton.transform.parent.gameObject.SetActive(false);
}

public IEnumerator Skip(){
	skipButton.transform.parent.gameObject.SetActive(true);
	skipCheck.SetActive(true);
	camManager.SendMessage("Skip");
	// Copies both position and rotation, taken from SkipPos2 once TutorialOver has run.
	PlayerObj.transform.position = PlacePosition.position;
	PlayerObj.transform.rotation = PlacePosition.rotation;
	antiStuck.SetActive(false);
	yield return new WaitForSeconds(0.3f);
	skipButton.transform.parent.gameObject.SetActive(false);
}

public IEnumerator EnableSkip(){
	skipCheck.SetActive(true);
	GameManager.SendMessage("StartSkippingLevel", gameObject);
	skipButton.SendMessage("Shrink");
	yield return new WaitForSeconds(0.2f);
	skipButton.transform.parent.gameObject.SetActive(false);
}

public IEnumerator StopSkip(){
	skipCheck.SetActive(false);
	yield return new WaitForSeconds(0.2f);
	skipButton.transform.parent.gameObject.SetActive(false);
}

public IEnumerator SlowSteer(){
	// The null check uses Unity's overloaded comparison, which also catches a destroyed object.
	// The parent's collider is disabled first so the button cannot be pressed again during the
	// 0.2-second shrink.
	if(skipButton != null){
		skipButton.transform.parent.gameObject.GetComponent<Collider>().enabled = false;
		skipButton.SendMessage("Shrink");
		yield return new WaitForSeconds(0.2f);
		skipButton.transform.parent.gameObject.SetActive(false);
	}
	
	if(isTouchSteer == false){
		GameManager.SendMessage("TimeScaleSet", 0.05f);
		SteeringTut.SetActive(true);
		PlayerObj.SendMessage("ResumeMovement");
		Vans.SetActive(true);
	}else{
		GameManager.SendMessage("TimeScaleSet", 0.05f);
		steerTouchTutorial.SetActive(true);
		PlayerObj.SendMessage("ResumeMovement");
		Vans.SetActive(true);
	}
}

public void SlowBrake(){
	if(isTouchSteer == false){
		GameManager.SendMessage("TimeScaleSet", 0.05f);
		BrakingTut.SetActive(true);
	}else{
		GameManager.SendMessage("TimeScaleSet", 0.05f);
		brakeTouchTutorial.SetActive(true);
	}
}

public void Fade(){
	GameManager.SendMessage("TimeScaleSet", 1);
	
	steerTouchTutorial.SetActive(false);
	SteeringTut.SetActive(false);
	brakeTouchTutorial.SetActive(false);
	BrakingTut.SetActive(false);
}

public void EndLev(){
	GameManager.SendMessage("SaveAllFiles");
	GameManager.SendMessage("StopMusic");
	GameManager.SendMessage("FiniteLevelLoader", 8);
}

}
