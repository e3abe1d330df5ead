/*
 * Tints every material on matObj's renderer green or red to show whether an upgrade can be bought,
 * and sets isDriverSide on aniMaster. The method names match the messages UpgradeVisualizer sends
 * to its spawned preview.
 */
using UnityEngine;

[System.Serializable]
public class ColorChange : MonoBehaviour {

	private Color Green;
	private Color Red;
	public Animator aniMaster;
	public GameObject matObj;
	public ColorChange () {
		Green = new Color(0,1,0,1);
		Red = new Color(1,0,0,1);
	}
	
	public virtual void Start () {
	}

	public virtual void CanBuy () {
		// Renderer.materials gives this renderer its own material instances, so the tint does not
		// change shared assets.
		foreach (Material p in matObj.GetComponent<Renderer>().materials) {
			p.SetColor("_Color",Green);
		}
	}

	public virtual void CantBuy () {
		foreach (Material p in matObj.GetComponent<Renderer>().materials) {
			p.SetColor("_Color",Red);
		}
		
	}
	
	public virtual void DriverSide () {
		aniMaster.SetBool("isDriverSide",true);		
	}

	public virtual void Main () {
	}

}
