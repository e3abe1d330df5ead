/*
 * A launched object's flight and landing. Flying throws it forward at Speed with an upward speed
 * of 15 and turns its collider off. Update counts flight time, and once flightLength passes it
 * forces a fall at -20 and turns the collider back on. Touching a collider tagged "Ignore" stops
 * it and pulses the HitGround animator flag. PlayerHit sets isDead, detaches the animator's object
 * and deactivates this one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Mouther: MonoBehaviour{

	public float Speed= 1;
	public bool inAir;
	public bool isFlying;
	public GameObject Player;
	public Animator aniMaster;
	public float flightLength = 1.1f;
	private float flightTimer;

	/// <summary>
	/// Unity runs a collision handler that returns IEnumerator as a coroutine, so the wait works
	/// and HitGround stays true for about 0.05 s before it is cleared.
	/// </summary>
	public virtual IEnumerator OnCollisionEnter (Collision col) {
		if (col.collider.tag == "Ignore"){

			GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
			isFlying= false;
			inAir= false;
			aniMaster.SetBool("HitGround", true);
			yield return new WaitForSeconds(0.05f);
			aniMaster.SetBool("HitGround", false);

		}
	}


	public virtual void Update () {

		if (isFlying){
			flightTimer += Time.deltaTime;
			if (flightTimer >= flightLength){
				Vector3 fallVelocity = GetComponent<Rigidbody>().velocity;
				// Flying keeps the collider off until this point, so a landing can only register
				// after the timer has run out.
				fallVelocity.y = -20;
				GetComponent<Rigidbody>().velocity = fallVelocity;
				flightTimer = 0;
				GetComponent<Collider>().enabled =  true;
			} 
		}


	}

	public virtual void Flying () {

		Vector3 flyDir;
		
		flyDir =  transform.InverseTransformDirection(Vector3.forward);

		GetComponent<Rigidbody>().velocity = transform.forward * Speed;
		Vector3 flyVelocity = GetComponent<Rigidbody>().velocity;
		flyVelocity.y = 15;
		GetComponent<Rigidbody>().velocity = flyVelocity;
		aniMaster.SetBool("HitGround", false);
		inAir = true;
		GetComponent<Collider>().enabled =false;
		flightTimer = 0;
		isFlying = true;
	}


	public virtual void PlayerHit () {
		aniMaster.SetBool("isDead", true);
		// The animator's object is detached first so it stays active when this object is
		// deactivated on the next line.
		aniMaster.gameObject.transform.parent =  null;
		gameObject.SetActive(false);

	}

	public virtual void Main () {
	}
}
