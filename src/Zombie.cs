/*
 * When a Projectile or Player touches it, by collision or trigger, it sets hasHit, sends a tip of
 * 10 to the TipTracker object, detaches the animator's object, plays one of three hit clips,
 * disables the animator's collider and deactivates itself.
 */
using UnityEngine;

[System.Serializable]
public class Zombie: MonoBehaviour{


	public Animator aniMaster;
	public GameObject MenuMan;
	private float TipAmt = 10;

	public bool isMoving = true;
	public AudioClip Atype1;
	public AudioClip Atype2;
	public AudioClip Atype3;
	public AudioSource hitAudiyo;
	public float rando;

	public virtual void Start () {


		// With int arguments, Random.Range returns a whole number from 0 to 9. Against the
		// thresholds 6.6 and 3.3, values 7–9 pick Atype1, 4–6 pick Atype2 and 0–3 pick Atype3.
		rando = Random.Range(0,10);
		// A MenuMan set in the inspector takes precedence, and the tag lookup is only a fallback.
		if (MenuMan == null) MenuMan = GameObject.FindGameObjectWithTag("TipTracker");
	}



	public virtual void OnCollisionEnter (Collision col) {
		if (col.collider.tag == "Projectile" || col.collider.tag=="Player"){
			aniMaster.SetBool("hasHit", true);
			Stopall();
		}

	}

	public virtual void OnTriggerEnter (Collider col) {
		if (col.tag == "Projectile" || col.GetComponent<Collider>().tag == "Player"){
			aniMaster.SetBool("hasHit", true);
			Stopall();
		}

	}

	public virtual void Stopall () {
		MenuMan.SendMessage("Tip", TipAmt);
		// Detaching the animator's object before this object is deactivated leaves it active in
		// the scene.
		aniMaster.gameObject.transform.parent =  null;
		if (rando >= (float)(10  *  0.66)) hitAudiyo.clip = Atype1; else if (rando >= (float)(10  *  0.33)) hitAudiyo.clip = Atype2; else hitAudiyo.clip = Atype3;
		hitAudiyo.Play();
		aniMaster.GetComponent<Collider>().enabled = false;
		gameObject.SetActive(false);

	}

	public virtual void Main () {
	}


}
