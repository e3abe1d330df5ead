/*
 * When the projectile enters an Enemy trigger, it shows hitFX detached for 0.14 s, puts it back
 * under the projectile and hides rendObj. Reset shows rendObj again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ProjectileFX : MonoBehaviour {
	public GameObject rendObj;
	public GameObject hitFX;



	public virtual void Start () {
		Renda();
		
		// The starting offset is saved so the effect can return to the same place after each hit.
		if (hitFX != null) hitPos = hitFX.transform.localPosition;
	}

	public virtual void Renda () {
	}

	public virtual void Reset () {
		rendObj.SetActive(true);
	}


	public Vector3 hitPos;
	
	public virtual IEnumerator OnTriggerEnter (Collider col) {
		if (col.tag=="Enemy") {
			if (hitFX != null) {
				// Unparenting leaves the effect at the hit point even if the projectile moves
				// during the wait.
				hitFX.transform.parent = null;
				
				hitFX.SetActive(true);

				yield return (new WaitForSeconds(0.14f));
				hitFX.SetActive(false);
				hitFX.transform.parent = this.transform;
				hitFX.transform.localPosition = hitPos;
			}
			rendObj.SetActive(false);
		}
	}

	public virtual void Main () {
	}

}
