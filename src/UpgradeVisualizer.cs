/*
 * Shows an upgrade preview at installPosition. Each CanBuy or CantBuy replaces the current preview
 * with a new copy of the given prefab and sends it the matching colour message.
 */
using UnityEngine;

[System.Serializable]
public class UpgradeVisualizer : MonoBehaviour {
	public Transform installPosition;

	public GameObject curupgr;
	
	public virtual void CanBuy (GameObject upgrade) {
		Destroy(curupgr);
		curupgr=(GameObject)Instantiate(upgrade, installPosition.position, installPosition.rotation);
		curupgr.SendMessage("CanBuy");
	}

	public virtual void CantBuy (GameObject upgrade) {
		Destroy(curupgr);
		curupgr=(GameObject)Instantiate(upgrade, installPosition.position, installPosition.rotation);
		curupgr.SendMessage("CantBuy");
	}

	public virtual void Delete () {
		Destroy(curupgr);
	}

	public virtual void DriverSide () {
		// This forwards only to the current preview and needs one to exist.
		curupgr.SendMessage("DriverSide");
	}

	public virtual void Main () {
	}

}
