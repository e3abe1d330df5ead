/*
 * Drives an enemy's behaviour through a timed decision step and a per-frame action loop.
 * StateLogic measures the distance to the player and picks one state from the four flags. The
 * StateMachine coroutine, started from Start, runs every frame and calls the action for whichever
 * state was last chosen. Main schedules StateLogic, so states only change after Main has been
 * called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof (Collider))]
public class CageBot : MonoBehaviour
{
	// handled by a state machine
	
	public GameObject animObj;
	public Animator aniMaster;
	
	public Transform PlayerObj;
	
	public Transform trackObj;
	public Transform patrolSpot1;
	public Transform patrolSpot2;
	
	public float nearDistance = 100;
	
	public bool isDead = false;
	public bool isStrafing = false;
	public bool isChasing = false;

	public float distanceToTarget;
	
	
	
	public CharacterController controller;
	public float moveSpeed = 10;
	
	public caiState state;
	
	
	public IEnumerator Start()
	{
		aniMaster = animObj.GetComponent<Animator>();
		yield return StartCoroutine(StateMachine());
	}
	
	public void StateLogic()
	{
		// This is the squared distance, so two objects 10 units apart give 100.
		distanceToTarget = (PlayerObj.position - transform.position).sqrMagnitude;
		
		// Priority is dead, then strafe, then chasing, then patrol. Patrol is the fallback when no
		// flag is set.
		if (isDead == true)
			state = caiState.dead;
		else if (isStrafing == true)
			state = caiState.strafe;
		else if (isChasing == true)
			state = caiState.chasing;
		else state = caiState.patrol;
	}
	
	public IEnumerator StateMachine()
	{
		// The loop never ends, so the coroutine that Start waits on never completes.
		while (true)
		{	//call state logic
			switch (state)
			{
				case caiState.dead:
					Dead();
					break;
				case caiState.strafe:
					Strafing();
					break;
				case caiState.chasing:
					Chasing();
					break;
				case caiState.patrol:
					Patrol();
					break;
			}
			
			yield return null;
		}
	}
	
	
	
	
	public void Dead()
	{
		aniMaster.SetBool("isDead", true);
	}

	public void Patrol()
	{
		aniMaster.SetBool("isPatrol", true);
	}
	
	public void Chasing()
	{
		aniMaster.SetBool("isChasing", true);
	}
	
	public void Strafing()
	{
		aniMaster.SetBool("isStrafe", true);
		// SimpleMove takes a speed in units per second and applies gravity itself. The vector is
		// the object's forward direction scaled by moveSpeed.
		controller.SimpleMove(transform.TransformDirection(Vector3.forward*moveSpeed));
	}
	
	public void OnTriggerEnter(Collider other)
	{}
	
	
	
	public void Main()
	{
		// StateLogic runs immediately and then every 0.05 seconds, which is about 20 times a
		// second, separate from the frame rate.
		InvokeRepeating("StateLogic", 0, 0.05f);
	}
}
