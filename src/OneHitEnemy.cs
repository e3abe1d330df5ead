/*
 * When a trigger tagged "Projectile" or "HighDamage" enters, this sends Death to animObj and
 * destroys this object after a short delay. A "HighDamage" hit also sends Boom to the other
 * object.
 */
using UnityEngine;

[System.Serializable]
public class OneHitEnemy: MonoBehaviour{


	public GameObject animObj;

	public virtual void OnTriggerEnter (Collider col) {
		if (col.tag == "Projectile"){
			animObj.SendMessage("Death");
			GameObject.Destroy(gameObject, 0.17f);
		} 
		if (col.tag == "HighDamage"){
			animObj.SendMessage("Death");
			GameObject.Destroy(gameObject, 0.27f);
			col.gameObject.SendMessage("Boom");
		} 
	}

	public virtual void Main () {
	}
}
