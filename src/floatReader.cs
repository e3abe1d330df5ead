/*
 * Builds a vehicle's driver, three gunner seats, and offense and defense items from numeric
 * choices. Main fills three tables that map numbers to prefabs, and Start finds tagged objects and
 * registers this object with the GameController through FloatReader. Each spawn method
 * instantiates the looked-up prefab at its mount and parents it to Vehicle. In the garage it
 * reports the instance and number to MenuMan; outside the garage DefenseNum also sends ExtraHP to
 * HpObj.
 */
using System.Collections.Generic;
using UnityEngine;

public class floatReader : MonoBehaviour{

public bool IsInGarage;

public Transform Vehicle;
public GameObject GameManager;
public GameObject Driver;
public GameObject MenuMan;
public GameObject HpObj;

public GameObject Gunner1;
public GameObject Gunner2;
public GameObject Gunner3;
public GameObject Gunner4;
public GameObject Gunner5;
public GameObject Gunner6;
public GameObject Gunner7;
public GameObject Gunner8;
public GameObject Gunner9;

public GameObject Off1;
public GameObject Off2;
public GameObject Off3;
public GameObject Off4;

public GameObject Def1;
public GameObject Def2;
public GameObject Def3;

public Dictionary<int, GameObject> GunnerDict = new Dictionary<int, GameObject>();
public Dictionary<int, GameObject> OffDict = new Dictionary<int, GameObject>();
public Dictionary<int, GameObject> DefDict = new Dictionary<int, GameObject>();

public Transform Front_drivePos;
public Transform Front_PassPos;
public Transform Back_DrivePos;
public Transform Back_PassPos;
public Transform Off_Position;
public Transform Def_Position;

public GameObject GunnerInst1;
public GameObject GunnerInst2;
public GameObject GunnerInst3;
public GameObject GunnerInst4;
public GameObject OffenseInst;
public GameObject DefenseInst;

public void Start () {
	
	// HpObj is assigned only when a hpref object exists, so DefenseNum outside the garage needs
	// one in the scene.
	if(GameObject.FindGameObjectWithTag("hpref") != null){
		HpObj = GameObject.FindGameObjectWithTag("hpref");
	}

	// MenuMan is looked up only in the garage, which matches the IsInGarage guard on each MenuMan
	// call below.
	if(IsInGarage == true){
		MenuMan = GameObject.FindGameObjectWithTag("MenuMan");
	}
	GameManager = GameObject.FindGameObjectWithTag("GameController");
	GameManager.SendMessage("FloatReader", gameObject);
}

public void InstDriver () {
	GunnerInst1 = (GameObject)Instantiate(Driver, Front_drivePos.position, Front_drivePos.rotation);
	GunnerInst1.transform.parent = Vehicle;
}

public void Gunner_FrontPass(float numba){
	// The float is truncated to the key, so 2.9 picks Gunner2. Only keys 1 to 9 exist; any other
	// number throws KeyNotFoundException.
	GunnerInst2 = (GameObject)Instantiate(GunnerDict[(int)numba], Front_PassPos.position, Front_PassPos.rotation);
	GunnerInst2.transform.parent = Vehicle;
	if(GunnerInst2 != null && IsInGarage == true){
		MenuMan.SendMessage("StoreH1", GunnerInst2);
		MenuMan.SendMessage("WhoH1", numba);
	}
}

public void Gunner_BackDriv(float numba){
	GunnerInst3 = (GameObject)Instantiate(GunnerDict[(int)numba], Back_DrivePos.position, Back_DrivePos.rotation);
	GunnerInst3.transform.parent = Vehicle;
	// The coroutine belongs to this component, so it stops if this object is disabled or
	// destroyed. The spawned prefab must carry WeaponHandlerOpt, or GetComponent returns null and
	// this line throws.
	StartCoroutine(GunnerInst3.GetComponent<WeaponHandlerOpt>().DriverSide());
	if(GunnerInst3 != null && IsInGarage == true){
		MenuMan.SendMessage("StoreH2", GunnerInst3);
		MenuMan.SendMessage("WhoH2", numba);
	}
}

public void Gunner_BackPass(float numba){
	GunnerInst4 = (GameObject)Instantiate(GunnerDict[(int)numba], Back_PassPos.position, Back_PassPos.rotation);
	GunnerInst4.transform.parent = Vehicle;
	if(GunnerInst4 != null && IsInGarage == true){
		MenuMan.SendMessage("StoreH3", GunnerInst4);
		MenuMan.SendMessage("WhoH3", numba);
	}
}

public void DefenseNum(float numba){
	// Only keys 1 to 3 exist. Outside the garage the same number is also sent as ExtraHP.
	DefenseInst = (GameObject)Instantiate(DefDict[(int)numba], Def_Position.position, Def_Position.rotation);
	DefenseInst.transform.parent = Vehicle;
	if(DefenseInst != null && IsInGarage == true){
		MenuMan.SendMessage("StoreDef", DefenseInst);
		MenuMan.SendMessage("WhoDef", numba);
	}
	if(IsInGarage == false){
		HpObj.SendMessage("ExtraHP", numba);
	}
}

public void OffenseNum(float numba){
	// Only keys 1 to 4 exist; key 0 is never filled.
	OffenseInst = (GameObject)Instantiate(OffDict[(int)numba], Off_Position.position, Off_Position.rotation);
	OffenseInst.transform.parent = Vehicle;
	if(OffenseInst != null && IsInGarage == true){
		MenuMan.SendMessage("StoreOff", OffenseInst);
		MenuMan.SendMessage("WhoOff", numba);
	}
}
/// <summary>
/// Unity calls Main after Awake and before Start, so the tables are filled before any of the Gunner,
/// Offense or Defense methods.
/// </summary>
public void Main () {
	// Indexer assignment overwrites, so running this again replaces entries without a
	// duplicate-key error.
	GunnerDict[1] = Gunner1;
	GunnerDict[2] = Gunner2;
	GunnerDict[3] = Gunner3;
	GunnerDict[4] = Gunner4;
	GunnerDict[5] = Gunner5;
	GunnerDict[6] = Gunner6;
	GunnerDict[7] = Gunner7;
	GunnerDict[8] = Gunner8;
	GunnerDict[9] = Gunner9;
	
	OffDict[1] = Off1;
	OffDict[2] = Off2;
	OffDict[3] = Off3;
	OffDict[4] = Off4;
	
	DefDict[1] = Def1;
	DefDict[2] = Def2;
	DefDict[3] = Def3;
}

}
