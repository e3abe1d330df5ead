/*
 * Works like TargetFinder, but follows Weapon itself in FixedUpdate and chooses targets only in
 * OnTriggerStay. When Enemy is true it targets objects tagged Player instead of Enemy, and isMelee
 * is then ignored.
 */
using UnityEngine;

[System.Serializable]
public class TargetRanged : MonoBehaviour {
	public GameObject Weapon;
	public GameObject currentTarget;
	public bool isMelee = false;
	public bool Enemy = false;

	public virtual void MyWeapon (GameObject obj) {
		Weapon=obj;
	}

	public virtual void TrackHere (GameObject obj) {
	}
	
	public virtual void FixedUpdate () {
		if (Weapon!=null) {
			transform.position=Weapon.transform.position;
			transform.rotation = Weapon.transform.rotation;
		} else {
			Destroy(this.gameObject);
			return;
		}
		
		// noTarget is sent on every physics step while no target is held.
		if (currentTarget==null) {
			Weapon.SendMessage("noTarget");
		}
	}

	public virtual void OnTriggerStay (Collider col) {

		// Enemy switches which tag counts as a target; a melee finder on the player side never
		// picks one here.
		if (Enemy) {
			if ((col.tag=="Player") && currentTarget==null && col.gameObject != null){
				currentTarget=col.gameObject;
				Weapon.SendMessage("newTarget", currentTarget.transform);
			}
		} else if (! isMelee && (col.tag=="Enemy") && currentTarget==null && col.gameObject != null){
			currentTarget=col.gameObject;
			Weapon.SendMessage("newTarget", currentTarget.transform);
		}
	}

	public virtual void TooFar () {
		currentTarget=null;
	}

	public virtual void Main () {
	}

}
