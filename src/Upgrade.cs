using UnityEngine;

/// <summary>
/// Serializable, so Unity shows these fields in the inspector.
/// </summary>
[System.Serializable]
public class Upgrade {

public GameObject UpgPos;
public GameObject UpgObj;
public float Price;

public float floNum;
public bool isInstalled;

}
