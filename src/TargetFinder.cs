/*
 * Keeps this finder on the Tracker object's pose and reports a chosen Enemy to Weapon as
 * newTarget. It sends noTarget every frame while it holds none. Ranged finders choose in
 * OnTriggerStay, melee ones only on entering. A target is kept until TooFar clears it, and the
 * finder destroys itself once Weapon is gone.
 */
using UnityEngine;

[System.Serializable]
public class TargetFinder : MonoBehaviour {
	public GameObject Weapon;
	public GameObject currentTarget;
	public bool isMelee = false;
	public GameObject Tracker;

	public virtual void MyWeapon (GameObject obj) {
		Weapon=obj;
	}

	public virtual void TrackHere (GameObject obj) {
		Tracker=obj;
	}
	
	public virtual void Update () {
		if (Weapon!=null) {
			// While Weapon is set, Tracker must be set too, or this line throws.
			transform.position=Tracker.transform.position;
			transform.rotation = Tracker.transform.rotation;
		} else {
			Destroy(this.gameObject);
			return;
		}
		
		if (currentTarget==null) {
			Weapon.SendMessage("noTarget");
		}
	}

	public virtual void OnTriggerStay (Collider col) {
		// The null check on currentTarget keeps the first enemy chosen until TooFar releases it.
		if (! isMelee && (col.tag=="Enemy") && currentTarget==null && col.gameObject != null){
			currentTarget=col.gameObject;
			Weapon.SendMessage("newTarget", currentTarget.transform);
		}
	}

	public virtual void OnTriggerEnter (Collider col) {
		if (isMelee && (col.tag=="Enemy") && currentTarget==null && col.gameObject != null){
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
