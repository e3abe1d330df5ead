using UnityEngine;

/// <summary>
/// Serializable, so each shop entry can be edited in the inspector.
/// </summary>
[System.Serializable]
public class gooElement {
public GameObject Goobj;

public GameObject SellButton;
public GameObject BuyingBar;
public GameObject CostText;
public GameObject UpgTextureObj;

public bool isBought;
public Collider BUYBUTTON;
}
