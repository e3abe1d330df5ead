/*
 * Loads saved data when the CashFile save exists in persistentDataPath, waits, then loads the next
 * scene. The two waits total waitTime minus 1.4 seconds, which is 1.6 seconds with the default 3.
 * With autoSkipCutscene set and a save present it loads scene 2; otherwise it loads SceneNumber.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class SimulatetScene : MonoBehaviour {

public GameObject GameManager;

public float SceneNumber = 1;

public bool autoSkipCutscene = true;

public string CashFile = "aa";

public float waitTime = 3;

public GameObject[] animFaders;

public bool toMenu;

public IEnumerator Start () {
	
	GameManager = GameObject.FindGameObjectWithTag("GameController");
	
	if(System.IO.File.Exists(Application.persistentDataPath + "/" + CashFile)){
		toMenu = true;
		GameManager.SendMessage("LoadAllFiles");
		GameManager.SendMessage("WhatQuality", gameObject);	
	}
		
	yield return new WaitForSeconds (waitTime - 2.7f);
	yield return new WaitForSeconds (1.3f);
		
	if(autoSkipCutscene == true){
		if(System.IO.File.Exists(Application.persistentDataPath + "/" + CashFile)){
			GameManager.SendMessage("FiniteLevelLoader", 2);
			GameManager.SendMessage("LoadAllFiles");
		}else{
			GameManager.SendMessage("FiniteLevelLoader", SceneNumber);	
		}
	}else{
		GameManager.SendMessage("FiniteLevelLoader", SceneNumber);
	}
}

public void ThisQuality(float num){
	// The cast truncates, so 2.7 selects quality level 2.
	QualitySettings.SetQualityLevel((int)num , true);
}

}
