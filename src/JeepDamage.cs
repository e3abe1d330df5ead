/*
 * Turns trigger and collision contacts into damage messages sent to a separate health object, with
 * the amount chosen by the other collider's tag. The lastHit field remembers the latest damaging
 * object so that the same object cannot hurt again until Update clears it after RepeatGetHitTime
 * seconds. Once IWonStopPlaying sets iWONdamnit, the damage and death handlers do nothing. Cheesed
 * runs the death sequence: it sends messages to this object, shows the death menu, sets the time
 * scale through the game controller, and breaks the listed parts away under spawned explosion
 * pieces.
 */
using UnityEngine;

[System.Serializable]
public class JeepDamage : MonoBehaviour {
	
	
	
	
	public GameObject HpObj;
	
	public GameObject lastHit;
	public float RepeatGetHitTime = 1.3f;
	private float timerRep;
	
	public GameObject DeathMenu;
	
	public GameObject flycam;
	
	public GameObject GameManager;
	
	//Death time
	public GameObject[] JeepParts;
	public GameObject PieceExplosion;
	
	public GameObject deathParticles;

	
	public int numOfPizzas;
	public bool iWONdamnit;
	

	
	
	public virtual void OnTriggerEnter( Collider col ) {
		
		if(iWONdamnit == false ){
			
			if( col.tag == "Lava" ){
				// Lava ignores lastHit. It sends Loss, refills health, and then applies 200
				// damage, so every lava entry deals 200 starting from full health.
				SendMessage( "Loss" );
				ResetHP();
				HpObj.SendMessage( "AddDamage", 200 );
				
				
			}
			
			
			//enemy projectile
			if( col.tag == "EnemyProjectile" && col.gameObject != lastHit){
				// Damage per tag in this method: projectile 15, big hit 90, enemy body 5, tiny 2,
				// geyser 24.
				HpObj.SendMessage( "AddDamage", 15 );
				// Storing the object means a second entry by it deals nothing until Update clears
				// lastHit.
				lastHit = col.gameObject;
				
				SendMessage( "Pain" );
				
			}
			
			
			//enemy hitting w/ some large melee
			if( col.tag == "EnemyBigHit" && col.gameObject != lastHit){
				
				HpObj.SendMessage( "AddDamage", 90 );
				lastHit = col.gameObject;
				
				SendMessage( "Loss" );
			}
			//enemy hitting plane of jeep
			if( col.tag == "Enemy" && col.gameObject != lastHit){
				
				HpObj.SendMessage( "AddDamage", 5 );
				lastHit = col.gameObject;
				
				SendMessage( "Pain" );
				
			}
			//some bullets damages small
			if( col.tag == "EnemyTinyDamage" && col.gameObject != lastHit){
				HpObj.SendMessage( "AddDamage", 2 );
				lastHit = col.gameObject;
			}
			
			
			//level hazard
			if( col.tag == "geyser" && col.gameObject != lastHit){
				HpObj.SendMessage( "AddDamage", 24 );
				lastHit = col.gameObject;
			}
			
		
		
		}
	}
	
	public virtual void OnCollisionEnter(Collision col) {
		

				
		// Only the tiny and Enemy tags are handled here, with the same amounts as the trigger
		// path. Both paths share lastHit, so an enemy touching the trigger and the collider within
		// one window is counted once.
		if(iWONdamnit == false ){
			
				//some bullets damages small
			if( col.gameObject.tag == "EnemyTinyDamage" && col.gameObject != lastHit){
				HpObj.SendMessage("AddDamage", 2 );
				lastHit = col.gameObject;
			}
			//enemy hitting plane of jeep
			if( col.gameObject.tag == "Enemy" && col.gameObject != lastHit){

				
				HpObj.SendMessage( "AddDamage", 5 );
				lastHit = col.gameObject;

				

			}
		}
	}
	
	public virtual void Update(){
		
		if( lastHit != null ){
			// The timer runs only while a hit is remembered, and it is zeroed only when lastHit
			// clears. A new hit inside the window therefore does not restart it: with 1.3 s, a hit
			// at 1.0 s is forgotten 0.3 s later.
			timerRep += Time.deltaTime;
			if( timerRep >= RepeatGetHitTime ){
				lastHit = null;
				timerRep = 0;
			}
		}
	}
	
	public virtual void HitLavaMan(){
		if( iWONdamnit == false )
			SendMessage( "CheckPointDie" );
	}
	
	
	public virtual void Cheesed(){
		if( iWONdamnit == false ){
			// Gamer must run first because it looks up GameManager by the GameController tag, and
			// the TimeScaleSet message below is sent to that object.
			Gamer();
			
			SendMessage( "Loss" );
			
			SendMessage( "Dead" );
			
			DeathMenu.SetActive(true);
			
			
			
			
			this.GameManager.SendMessage( "TimeScaleSet", 1 );
			
			
			
			SendMessage( "Lava" );
			
			if( flycam != null )
				flycam.SendMessage( "Dead" );
			
			
			GameObject SpawnStuffs;
			
			// Each part is reparented under a new explosion instance and has its collider enabled.
			// The instance gets an upward velocity of 5 and an integer spin on each axis from -10
			// to 9, because the integer Random.Range excludes its maximum.
			foreach( GameObject jeepie in JeepParts ){
				
				SpawnStuffs = (GameObject)Instantiate( PieceExplosion, jeepie.transform.position, jeepie.transform.rotation );
				
				jeepie.transform.parent = SpawnStuffs.transform;
				jeepie.GetComponent<Collider>().enabled = true;
				
				Vector3 lift = SpawnStuffs.GetComponent<Rigidbody>().velocity;
				lift.y = 5;
				SpawnStuffs.GetComponent<Rigidbody>().velocity = lift;
					
					
				int randomNum = Random.Range( -10,10 );
				
				Vector3 warp = SpawnStuffs.GetComponent<Rigidbody>().angularVelocity;
				warp.x = randomNum;
				SpawnStuffs.GetComponent<Rigidbody>().angularVelocity = warp;
				
				randomNum = Random.Range( -10,10 );
				
				warp = SpawnStuffs.GetComponent<Rigidbody>().angularVelocity;
				warp.y = randomNum;
				
				
				SpawnStuffs.GetComponent<Rigidbody>().angularVelocity = warp;
				
				randomNum = Random.Range( -10,10 );
				
				warp = SpawnStuffs.GetComponent<Rigidbody>().angularVelocity;
				warp.z = randomNum;
				
				
				SpawnStuffs.GetComponent<Rigidbody>().angularVelocity = warp;
					
			}
			
			
			if( HpObj != null )
				HpObj.SendMessage( "LavaDeath" );
			
			
		}
	}
	
	public virtual void Gamer(){
		//find gameobj w/tag
		GameManager = GameObject.FindGameObjectWithTag( "GameController" );
	}
	
	
	public virtual void CheckDead(){
		
		if( iWONdamnit == false )
			SendMessage( "CheckPointDie" );
	}
	
	
	public virtual void ResetHP(){
		HpObj.SendMessage( "ResetFullHealth" );
	}
	
	public virtual void IWonStopPlaying(){
		iWONdamnit = true;
	}


	public virtual void Main(){}
}
