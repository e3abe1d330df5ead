/*
 * Limits a rigidbody's speed on each axis every frame and replays a sound whenever it collides
 * with an object tagged Enemy.
 */
using UnityEngine;

[System.Serializable]
public class BallConstrain : MonoBehaviour {
	public Vector3 vel;
	
	public AudioSource audYo;
	
	
	public virtual void Update () {
	
		
		vel = GetComponent<Rigidbody>().velocity;
		// Each axis is clamped on its own, so a velocity of (150, -90, 40) becomes (100, -70, 40).
		vel.x = Mathf.Clamp(vel.x, -100, 100 );
		vel.y = Mathf.Clamp(vel.y, -70, 70 );
		vel.z = Mathf.Clamp(vel.z, -120, 120 );
		
		
		
		GetComponent<Rigidbody>().velocity = vel;
		
	}
	
	
	public virtual void OnCollisionEnter(Collision col) {
		if( col.collider.tag == "Enemy" ){
			Boom();
		}
		
	}
	
	public virtual void Boom(){
		audYo.enabled = false;
		audYo.enabled = true;
	}


	public virtual void Main(){}
}
