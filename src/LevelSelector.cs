/*
 * Runs the level-select menu and its news view, and shows each tower's and delivery's medal state.
 * Start runs as a coroutine: it registers this object with the GameController through
 * WhatLevelNow, then shows the two main buttons after 0.6 seconds. Medal values arrive through the
 * T*float and _ND*float methods. For towers one to six, any tower value other than 1 locks the
 * following tower and that tower's own deliveries, so progress unlocks as a chain. LevelSelectMode
 * and News open a panel and set isMode, which Back reads to decide between closing the panel and
 * leaving the scene. PlayLevel starts the chosen level unless isLocked was called more recently
 * than Unlocked.
 */
using System.Collections;
using UnityEngine;

public class LevelSelector : MonoBehaviour {

/// <summary>
/// Indexed by nextLevel in LevelSelectMode, so nextLevel, set through ThisLevelNext, must lie in
/// 0..Length-1 or the lookup throws IndexOutOfRangeException.
/// </summary>
public GameObject[] PotentialLevels;
public int nextLevel;

public GameObject GameManager;

public float LevelSelected;

public GameObject MainCamMv;

/// <summary>
/// Towers unlock in sequence: the value passed to TNfloat decides whether tower N+1 is sent
/// isLocked.
/// </summary>
public GameObject TowerOne;
public GameObject TowerTwo;
public GameObject TowerThree;
public GameObject TowerFour;
public GameObject TowerFive;
public GameObject TowerSix;
public GameObject TowerSeven;

/// <summary>
/// Delivery markers are grouped per tower in groups of three, three, three, three, two and four,
/// and each TNfloat locks only its own group.
/// </summary>
public GameObject OneDeliv_1;
public GameObject OneDeliv_2;
public GameObject OneDeliv_3;

public GameObject TwoDeliv_1;
public GameObject TwoDeliv_2;
public GameObject TwoDeliv_3;

public GameObject ThreeDeliv_1;
public GameObject ThreeDeliv_2;
public GameObject ThreeDeliv_3;

public GameObject FourDeliv_1;
public GameObject FourDeliv_2;
public GameObject FourDeliv_3;

public GameObject FiveDeliv_1;
public GameObject FiveDeliv_2;

public GameObject SixDeliv_1;
public GameObject SixDeliv_2;
public GameObject SixDeliv_3;
public GameObject SixDeliv_4;

public GameObject BackButton;
public GameObject LvlSelectButton;
public GameObject NewspaperButton;

public GameObject Levelselection;
public Transform NewsReading;

/// <summary>
/// True while the level-select or news panel is open; Back closes the panel when true and leaves
/// the scene when false.
/// </summary>
public bool isMode;
public bool isLockedcheck;

public GameObject loadGoo;
public GameObject newsGoo;
public GameObject textPopup;
public string[] newsTextList;
public GameObject newsText;
public GameObject missionText;
public GameObject preVisMesh;

public Collider[] colliderList;

public GameObject scrollerObject;
/// <summary>
/// Stored by ChangeLength and forwarded to scrollerObject each time News opens; it stays 0 if
/// ChangeLength was never called.
/// </summary>
public float holdScrollNum;

public IEnumerator Start () {

	GameManager = GameObject.FindGameObjectWithTag("GameController");
	// FindGameObjectWithTag returns null when no active object has the tag, and this call would
	// then throw.
	GameManager.SendMessage("WhatLevelNow", gameObject);
	
	yield return new WaitForSeconds(0.6f);
	LvlSelectButton.SetActive(true);
	NewspaperButton.SetActive(true);
}

public void ChangeLength(float numba){
	holdScrollNum = numba;
}

public void ThisLevelNext(int num){
	nextLevel = num;
}

public void isLocked(){
	isLockedcheck = true;
}

public void Unlocked(){
	isLockedcheck = false;
}

/// <summary>
/// Sends the chosen level first and shows the loading overlay. It then waits 0.1 seconds before
/// sending FiniteLevelLoader with 4, so the overlay is active before the load request.
/// </summary>
public IEnumerator PlayLevel(){
	if(isLockedcheck == false){
		GameManager.SendMessage("SetGameLevel", LevelSelected);
		loadGoo.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		GameManager.SendMessage("FiniteLevelLoader", 4);
	}
}

public void ThisLevel(float thisLev){
	LevelSelected = thisLev;
	preVisMesh.SendMessage("CurrentNumber", thisLev);
}

/// <summary>
/// Hides the main buttons, shows the preview and panel, resets the panel and registers with
/// LevelSelectionData. BackButton is hidden for 0.8 seconds and colliderList is enabled only after
/// 1.3 seconds in total.
/// </summary>
public IEnumerator LevelSelectMode(){
    isMode = true;
    LvlSelectButton.SetActive(false);
    NewspaperButton.SetActive(false);
    preVisMesh.SetActive(true);
    Levelselection.SetActive(true);
    Levelselection.SendMessage("Send", "Reset");
    GameManager.SendMessage("LevelSelectionData", gameObject);
    BackButton.SetActive(false);
    
    PotentialLevels[nextLevel].SendMessage("SendIcon");
    
    missionText.SetActive(true);
   	yield return new WaitForSeconds(0.8f);
   	
   	BackButton.SetActive(true);
   	yield return new WaitForSeconds(0.5f);
   	for (int x = 0; x < colliderList.Length; x++){
		colliderList[x].enabled = true;
   	}
}

public IEnumerator News(){
	isMode = true;
    LvlSelectButton.SetActive(false);
    NewspaperButton.SetActive(false);
    MainCamMv.SendMessage("NewsTime");
    newsGoo.SetActive(true);
    textPopup.SetActive(true);
    scrollerObject.SendMessage("ChangeLength", holdScrollNum);
    BackButton.SetActive(false);
    yield return new WaitForSeconds(0.8f);
    BackButton.SetActive(true);
}

public void ShowPop(int num){
	textPopup.SetActive(true);
	// num indexes newsTextList; a value outside 0..Length-1 throws IndexOutOfRangeException after
	// the popup is already shown.
	newsText.SendMessage("NameHere", newsTextList[num]);
}

public void HidePop(){
	textPopup.SetActive(false);
}

/// <summary>
/// With no panel open, shows the loading overlay and sends FiniteLevelLoader with 2. Otherwise it
/// closes whichever panel is open, restores the main buttons, clears isMode and hides Back for 0.8
/// seconds.
/// </summary>
public IEnumerator Back(){
	if(isMode == false){
		loadGoo.SetActive(true);
		GameManager.SendMessage("FiniteLevelLoader", 2);
		
	}else{
		missionText.SetActive(false);
		isMode = false;
        LvlSelectButton.SetActive(true);
        NewspaperButton.SetActive(true);
        textPopup.SetActive(false);
        
        LvlSelectButton.SendMessage("Send", "Reset");
    	
    	newsGoo.SetActive(false);
    	Levelselection.SetActive(false);
        preVisMesh.SetActive(false);
        
    	BackButton.SetActive(false);
    	yield return new WaitForSeconds(0.8f);
   		BackButton.SetActive(true);
    }
}

/// <summary>
/// Exactly 1 marks tower one AlreadyWon. Any other value, such as 0 or 0.5, locks tower two and
/// tower one's three deliveries. The comparison is exact, so 0.999 also locks.
/// </summary>
public void T1float(float num){
	TowerOne.SendMessage("ReceiveMedal", num);
	
	if(num == 1){
        TowerOne.SendMessage("AlreadyWon");
    }else{
    	TowerTwo.SendMessage("isLocked");
    	OneDeliv_1.SendMessage("isLocked");
		OneDeliv_2.SendMessage("isLocked");
		OneDeliv_3.SendMessage("isLocked");
    }
}

public void _1D1float(float num){
	OneDeliv_1.SendMessage("ReceiveMedal", num);
}

public void _1D2float(float num){
	OneDeliv_2.SendMessage("ReceiveMedal", num);
}

public void _1D3float(float num){
	OneDeliv_3.SendMessage("ReceiveMedal", num);
}

public void T2float(float num){
	TowerTwo.SendMessage("ReceiveMedal", num);
	if(num == 1){
        TowerTwo.SendMessage("AlreadyWon");
    }else{
    	TowerThree.SendMessage("isLocked");
    	TwoDeliv_1.SendMessage("isLocked");
		TwoDeliv_2.SendMessage("isLocked");
		TwoDeliv_3.SendMessage("isLocked");
    }
}

public void _2D1float(float num){
	TwoDeliv_1.SendMessage("ReceiveMedal", num);
}

public void _2D2float(float num){
	TwoDeliv_2.SendMessage("ReceiveMedal", num);
}

public void _2D3float(float num){
	TwoDeliv_3.SendMessage("ReceiveMedal", num);
}

public void T3float(float num){
	TowerThree.SendMessage("ReceiveMedal", num);
	if(num == 1){
        TowerThree.SendMessage("AlreadyWon");
    }else{
    	TowerFour.SendMessage("isLocked");
    	ThreeDeliv_1.SendMessage("isLocked");
		ThreeDeliv_2.SendMessage("isLocked");
		ThreeDeliv_3.SendMessage("isLocked");
    }
}

public void _3D1float(float num){
	ThreeDeliv_1.SendMessage("ReceiveMedal", num);
}

public void _3D2float(float num){
	ThreeDeliv_2.SendMessage("ReceiveMedal", num);
}

public void _3D3float(float num){
	ThreeDeliv_3.SendMessage("ReceiveMedal", num);
}

public void T4float(float num){
	TowerFour.SendMessage("ReceiveMedal", num);
	if(num == 1){
        TowerFour.SendMessage("AlreadyWon");
    }else{
    	TowerFive.SendMessage("isLocked");
    	FourDeliv_1.SendMessage("isLocked");
		FourDeliv_2.SendMessage("isLocked");
		FourDeliv_3.SendMessage("isLocked");
    }
}

public void _4D1float(float num){
	FourDeliv_1.SendMessage("ReceiveMedal", num);
}

public void _4D2float(float num){
	FourDeliv_2.SendMessage("ReceiveMedal", num);
}

public void _4D3float(float num){
	FourDeliv_3.SendMessage("ReceiveMedal", num);
}

public void T5float(float num){
	TowerFive.SendMessage("ReceiveMedal", num);
	if(num == 1){
        TowerFive.SendMessage("AlreadyWon");
    }else{
    	// Tower five has only two delivery markers, so only two are locked here.
    	TowerSix.SendMessage("isLocked");
    	FiveDeliv_1.SendMessage("isLocked");
		FiveDeliv_2.SendMessage("isLocked");
    }
}

public void _5D1float(float num){
	FiveDeliv_1.SendMessage("ReceiveMedal", num);
}

public void _5D2float(float num){
	FiveDeliv_2.SendMessage("ReceiveMedal", num);
}

public void T6float(float num){
	TowerSix.SendMessage("ReceiveMedal", num);
	if(num == 1){
        TowerSix.SendMessage("AlreadyWon");
    }else{
    	TowerSeven.SendMessage("isLocked");
    	SixDeliv_1.SendMessage("isLocked");
		SixDeliv_2.SendMessage("isLocked");
		SixDeliv_3.SendMessage("isLocked");
		SixDeliv_4.SendMessage("isLocked");
    }
}

public void _6D1float(float num){
	SixDeliv_1.SendMessage("ReceiveMedal", num);
}

public void _6D2float(float num){
	SixDeliv_2.SendMessage("ReceiveMedal", num);
}

public void _6D3float(float num){
	SixDeliv_3.SendMessage("ReceiveMedal", num);
}

public void _6D4float(float num){
	SixDeliv_4.SendMessage("ReceiveMedal", num);
}

/// <summary>
/// Nothing follows the last tower, so no lock is sent. AlreadyWon is sent before ReceiveMedal, the
/// reverse of the other towers.
/// </summary>
public void T7float(float num){
	if(num == 1){
        TowerSeven.SendMessage("AlreadyWon");
    }
	TowerSeven.SendMessage("ReceiveMedal", num);
}

public void CurCash(float money){

}

}
