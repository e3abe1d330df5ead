/*
 * Moves a tower enemy toward the player. StateLogic, scheduled every 0.05 seconds by Main,
 * measures the player's distance and side angle and picks a state in priority order: dead, idle,
 * vulnerable, angry, turning, walking. The StateMachine coroutine calls the matching action every
 * frame. Actual movement also requires canMove and isMoving, which external messages set through
 * CanMove, Move and Down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof (Collider))]
public class TowerMoveAi : MonoBehaviour
{
	// handled by a state machine
	
	public GameObject animObj;
	public Animator aniMaster;
	
	public Transform PlayerObj;
	
	public bool pisFar = false;
	public bool pisBehind = false;
	public bool pisLeft = false;
	public bool pisRight = false;
	public float farDistance = 100;
	
	public bool isDead = false;
	public bool isActive = false;
	public bool isVuln = false;
	public bool isMoving = false;
	public bool isAngry = false;
	public float distanceToTarget;
	
	public CharacterController controller;
	public bool canMove;
	public float moveSpeed = 10;
	public float rotSpeed = 0.5f;
	
	public float angle;
	public Vector3 relative;
	
	public float turnThreshold =	0.5f;
	
	
	public aiState state;
	
	
	public IEnumerator Start()
	{
		aniMaster = animObj.GetComponent<Animator>();
		yield return StartCoroutine(StateMachine());
		
	}
	
	public void StateLogic()
	{
		distanceToTarget = Mathf.Sqrt((PlayerObj.position - transform.position).sqrMagnitude);
		relative = transform.InverseTransformPoint(PlayerObj.transform.position);
		// This is the signed angle to the player from the tower's forward axis, with positive
		// meaning right. A local position of (1,0,1) gives 45 degrees.
		angle = Mathf.Atan2(relative.x, relative.z) * Mathf.Rad2Deg;
		
		// Turning has hysteresis. It starts only when the player is far away and at least 0.5
		// degrees off-axis, and stops within about 0.17 degrees regardless of distance.
		if (distanceToTarget >= farDistance && Mathf.Abs(angle) >= turnThreshold)
			pisBehind = true;
		else if (Mathf.Abs(angle) <= turnThreshold/3)
			pisBehind = false;
		
		if (isDead == true)
			state = aiState.dead;
		else if (!isActive)
			state = aiState.idle;
		else if (isVuln == true)
			state = aiState.vulnerable;
		else if (isAngry == true)
			state = aiState.angry;
		else if (pisBehind == true)
			state = aiState.turning;
		else state = aiState.walking;
	}
	
	public IEnumerator StateMachine()
	{
		while (true)
		{	//call state logic
			switch (state)
			{
				case aiState.dead:
					Dead();
					break;
				case aiState.idle:
					Idle();
					break;
				case aiState.vulnerable:
					Vulnerable();
					break;
				case aiState.angry:
					Angry();
					break;
				case aiState.turning:
					Turning();
					break;
				case aiState.walking:
					Walking();
					break;
			}
			
			yield return null;
		}
	}
	
	
	
	
	public void Dead()
	{
		aniMaster.SetBool("isDead", true);
	}
	
	public void Idle()
	{
		aniMaster.SetBool("isActive", false);
	}
	
	public void Vulnerable()
	{
		aniMaster.SetBool("isVuln", true);
	}
	
	public void Angry()
	{
		aniMaster.SetBool("isAngry", true);
	}
	
	public void Turning()
	{
		if (angle > 0)
		{
			aniMaster.SetBool("isCC", false);
			pisLeft = false;
		}
		else
		{
			pisLeft = true;
			aniMaster.SetBool("isCC", true);
		}
		aniMaster.SetBool("isTurning", true);
		aniMaster.SetBool("isWalking", false);
		if (canMove == true)
		{
			if (isMoving == true)
			{
				if (angle > 0)
				{
					//rotate right
					if (Time.deltaTime > 0)
						transform.Rotate(0,rotSpeed,0);
				}
				else
				{
					//rotate left
					if (Time.deltaTime > 0)
						transform.Rotate(0,-rotSpeed,0);
				}
			}
		}
	}
	
	public void Walking()
	{
		
		aniMaster.SetBool("isTurning", false);
		aniMaster.SetBool("isWalking", true);
		if (canMove == true)
		{
			if (isMoving == true)
			{
				controller.SimpleMove(transform.TransformDirection(Vector3.forward*moveSpeed));
			}
		}
	}
	
	public void CanMove()
	{
		canMove = true;
	}
	
	public void Move()
	{
		isMoving = true;
	}
	
	
	
	public void Down()
	{
		isMoving = false;
	}
	
	
	public void OnTriggerEnter(Collider other)
	{}
	
	
	
	public void Main()
	{
		InvokeRepeating("StateLogic", 0, 0.05f);
	}
}
