/*
 * Aims and fires a weapon at a target tracked through a spawned finder object. Start creates the
 * finder (HitBox) at emitPos, scales it to boundSize and tells it which weapon and point to
 * follow, while newTarget and noTarget switch the target state. When there is no target, Update
 * slerps the turret back to its rest rotation and resets the finder once. When there is a target,
 * Update turns the turret about the vertical axis to follow it and fires bursts: Fire spawns one
 * shot each btwShotDelay until shotsFired reaches burstSize, and then Reload waits reloadDelay
 * before the next burst. A target beyond attackRange is dropped, and the finder is told TooFar.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WeaponHandler : MonoBehaviour
{
	//spawns game object with collider to find targets
	public GameObject targetFinder;
	public GameObject HitBox;
	
	public Transform currentTarget;
	
	public Animator aniMaster;
	
	public Transform trackingObj;
	
	//gun only
	public Rigidbody projectile;
	public int poolTotal;
	public Rigidbody[] thePool;
	
	public float burstSize = 1;
	public float shotsFired; 	// total shots this burst
	public float btwShotDelay = 0.1f; // delay between shots in burst
	
	public float btwTimer;
	
	public float reloadDelay = .5f; // reload after bust inteval
	private float reloadTimer;
	
	public Vector3 boundSize = new Vector3 (50, 10, 80 );
	
	public float attackRange = 50;
	public float projectileSpeed = 200;
	public float trackSpeed = 10;
	
	public float projectileLife = 0.3f;
	
	public Transform emitPos;
	public Transform emitDriverPos;
	
	public Vector3 targetOffset =  new Vector3( 0, 3, 0 );
	
	public bool isFiring;
	
	public bool hasTarget;
	
	public Quaternion restRotation;
	public float restSpeed = 3;
	
	public bool alreadyReset = false;
	public AudioSource audiYo;
	
	public bool playOnce = false;
	

	
	public virtual void  Start (){
		if( targetFinder != null ){
			// Update, Reset and DriverSide send to HitBox without a null check, so targetFinder
			// has to be assigned for those paths.
			HitBox = (GameObject)Instantiate( targetFinder, emitPos.position, emitPos.rotation );
			HitBox.transform.localScale = boundSize;
			HitBox.SendMessage( "MyWeapon", gameObject );
			HitBox.SendMessage( "TrackHere", emitPos.gameObject );
		}
		if(trackingObj != null)
			restRotation = trackingObj.rotation;
	}
	
	
	//works with Detatchable
	public virtual IEnumerator  DriverSide (){
		if( aniMaster != null ){
			aniMaster.SetBool( "isDriverSide", true );
			
		}
		// Waits 0.6 s after the animation flag is set, then moves the emit point to the driver
		// side and points the finder at it.
		yield return 	new WaitForSeconds(0.6f);
		if( emitDriverPos != null ){
			emitPos = emitDriverPos;
			HitBox.SendMessage( "TrackHere", emitPos.gameObject );
		}
	}
	
	
	public virtual void  newTarget ( Transform targObj  ){
		currentTarget = targObj;
		hasTarget = true;
		isFiring = true;
		
		
	}
	
	public virtual void  noTarget (){
		currentTarget = null;
		hasTarget = false;
		// Clearing alreadyReset lets Reset act once more on the next frame without a target.
		alreadyReset = false;
	}
	
	public virtual void  Update (){
		
		if( hasTarget == false ){
			
			if( trackingObj != null )
				trackingObj.rotation = Quaternion.Slerp( trackingObj.rotation, restRotation, Time.deltaTime* restSpeed );
			isFiring = false;
			// Reset is called on every frame without a target, but alreadyReset limits it to once
			// per loss. Setting isFiring false just above makes its check pass.
			Reset();
			
			
			if( aniMaster != null )
				aniMaster.SetBool( "isFiring", false );
			
		}
		else{
			
			if( currentTarget != null ){
				//if currentTarget is outside the bounds
				if( !((currentTarget.position - transform.position).sqrMagnitude < attackRange * attackRange) ){
					HitBox.SendMessage( "TooFar" );
					noTarget();
				}
				
				if( trackingObj != null && currentTarget != null ){
					//tracks target
					
					Quaternion lookPos = Quaternion.LookRotation( currentTarget.position - trackingObj.position );
					// Zeroing the x and z quaternion components keeps only rotation about the
					// vertical axis, so the turret yaws without pitching.
					lookPos.x = 0;
					lookPos.z = 0;
					
					trackingObj.rotation = Quaternion.Slerp( trackingObj.rotation, lookPos, Time.deltaTime * trackSpeed );
					

				}
				
			}
			
			
			// With the defaults (burst 1, delay 0.1, reload 0.5), btwTimer first climbs to 0.1 and
			// one shot fires. Reload then takes about 0.5 s before shotsFired returns to 0, which
			// gives roughly one shot every 0.6 s plus frame time.
			if( shotsFired >= burstSize ){
				Reload(); // after burst
			}else{
				//after burst fires, uses a timer
				
				if( btwTimer >= btwShotDelay ){
					Fire();
					btwTimer = 0;
				}else{
					btwTimer += Time.deltaTime;
				}
				
				
				
			}
			
			
			
		}//if has target
	}//update
	
	
	
	public virtual void  Fire (){
		if( isFiring ){ //is Firing activates fire
			
			if( aniMaster != null )
				aniMaster.SetBool( "isFiring", true );
			
			
			Rigidbody spawnThis =  (Rigidbody)Instantiate( projectile, emitPos.position , emitPos.rotation  );
			// With life 0.3 s and speed 200, a shot travels at most about 60 units.
			Destroy(spawnThis.gameObject, projectileLife );
			
			if(  spawnThis.gameObject != null && currentTarget != null ){
				
				
				// Aims at the target raised by targetOffset, 3 units up by default, using a
				// normalized direction scaled by projectileSpeed.
				spawnThis.velocity =(  (currentTarget.position+targetOffset) - emitPos.position ).normalized*projectileSpeed;
				
				spawnThis.rotation = Quaternion.LookRotation( (currentTarget.position+targetOffset) - spawnThis.transform.position);
				
				if( projectileSpeed == 0 ){
					// With zero speed the shot stays in place and is parented to the finder so it
					// moves with it.
					spawnThis.transform.parent = HitBox.transform;
				}
			}
			
			shotsFired += 1;//burst
		}
	}//Fire
	
	
	public virtual void  Reload (){
		isFiring= false;
		if( aniMaster != null )
			aniMaster.SetBool( "isFiring", false );
		// Reload runs on each frame of the gap, so reloadTimer adds up frame time. isFiring stays
		// false until the delay passes.
		reloadTimer += Time.deltaTime;
		if( reloadTimer >= reloadDelay ){
			
			reloadTimer = 0;
			shotsFired = 0;
			isFiring = true;
		}
	}
	
	
	//when my target is too far away, reset
	public virtual void  Reset (){
		if( alreadyReset == false ){
			if( isFiring == false ){
				
				// Sends TooFar, then deactivates and reactivates the finder. This happens once per
				// target loss, as alreadyReset guards it.
				HitBox.SendMessage( "TooFar" );
				HitBox.SetActive( false );
				
				HitBox.SetActive( true );
				alreadyReset = true;
			}
		}
	}


	public virtual void Main(){}
}
