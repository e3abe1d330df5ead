/*
 * Drives a physics vehicle. Start builds wheel colliders and a checkpoint list. Update turns
 * device tilt or touch steer targets into wpSteer, picks engine power, turns the wheel models and
 * applies lift. FixedUpdate sends hill messages to the camera, then runs friction, drag, throttle
 * and steering in that order before deciding whether the car is airborne. Public methods such as
 * RightSteer, Brakes, Lava and CheckPointDie change the state these loops share: inAir, isDead,
 * canSteer, curCPNum and howManyPizzas. Main must size the wheel array before Start runs.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Jeep_Movement : MonoBehaviour
{
	public bool hasCheckpoints;
	public Transform goalCheckpoint;
	public Transform CPholder;
	/// <summary>
	/// Filled in Start from CPholder's children in hierarchy order, so it must already be sized to
	/// hold them all; CheckPointDistance reads index 1, so at least two entries are needed.
	/// </summary>
	public Transform[] allCPs;
	public int numberOfCPs;
	/// <summary>
	/// Index into allCPs of the checkpoint the car respawns at. It only moves forward, because
	/// CheckPointDistance searches indices above it.
	/// </summary>
	public int curCPNum;
	public Transform currentCheckpoint;
	public int howManyPizzas;
	public GameObject MenuGuy;

	public GameObject GameManager;
	public GameObject jeepCam;
	public bool phrased;

	public bool canSteer;
	/// <summary>
	/// Offset added to the car's position to form the steering pivot; Forwards and Reverse set it
	/// to plus or minus 3 on z. It is added directly, in world axes.
	/// </summary>
	public Vector3 rotAroundPoint;
	public bool inAir;
	/// <summary>
	/// steering
	/// </summary>
	public float wpSteer;
	public float steerSensitivity;

	public float wheelRadius = 0.4f;
	public float suspensionRange = 0.1f;
	public float suspensionDamper = 50.0f;
	public float suspensionSpringFront = 18500.0f;
	public float suspensionSpringRear = 9000.0f;
	public Vector3 dragMultiplier = new Vector3(2, 5, 1);
	public float throttle;
	public Transform centerOfMass;
	public Transform[] frontWheels;
	public Transform[] rearWheels;
	/// <summary>
	/// Filled front wheels first, then rear. FixedUpdate reads entries 0 to 3 for the ground check,
	/// so four wheels are expected.
	/// </summary>
	private Wheel[] wheels;
	/// <summary>
	/// One curve shared by every wheel. WheelFrictionCurve is a struct, so edits reach the
	/// colliders only when UpdateFriction assigns it again.
	/// </summary>
	private WheelFrictionCurve wfc;
	public float topSpeed = 100.0f;
	public int maximumTurn = 15;
	public int minimumTurn = 10;
	public float currentEnginePower = 4000.0f;
	public float enginePower = 15000;
	public float liftCofe = -5;

	public float YrotTru;
	public float ZrotTru;
	/// <summary>
	/// Holds the starting x drag multiplier, captured in Start. Whenever dragMultiplier.x is later
	/// lower than this, UpdateDrag and ApplySteering switch to their sliding behaviour.
	/// </summary>
	private float initialDragMultiplierX = 10;
	public float AcceleromX;
	public float MaxRot = 45.0f;
	public AudioSource audYo;
	public bool isReverse;
	public bool isDead;
	public bool isAccelerometer = true;
	public float minmaX = 0.4f;
	public float targetX;
	public float screenX;
	public float screenY;
	public float touchPositionX;
	public bool steeredRight;
	public bool steeredLeft;
	public float rearTargetrot;
	public bool canTalk = true;
	public float airTime;
	public float LevelSpeed;
	public float deathTally;
	public Transform closestPoint;
	public float checkCooldownTimer;

	public virtual void Start()
	{
		GameManager = GameObject.FindGameObjectWithTag("GameController");
		GameManager.SendMessage("SteerSetting", gameObject);
		GameManager.SendMessage("SteerSense", gameObject);
		// Wheel colliders are built before the center of mass is moved. The drag baseline is read
		// after, so later changes to dragMultiplier.x count as a slide.
		SetupWheelColliders();
		SetupCenterOfMass();
		initialDragMultiplierX = dragMultiplier.x;
		screenX = Screen.width;
		screenY = Screen.height;
		if (CPholder != null) {
			// Checkpoint markers are hidden from view; only their transforms are used.
			CPholder.renderer.enabled = false;
			var cpIndex = 0;
			foreach (Transform cp in CPholder) {
				cp.renderer.enabled = false;
				if(cp != CPholder) {
					allCPs.SetValue(cp, cpIndex);
					cpIndex ++;
				}
			}

			numberOfCPs = allCPs.Length;
		}
		if(hasCheckpoints) {
			// Needs curCPNum to be a valid index into the list just filled.
			GetCheckpoints();
		}
	}

	public virtual void GetCheckpoints()
	{
		currentCheckpoint = allCPs[curCPNum];
	}

	public virtual void Update()
	{
		LevelSpeed += Time.deltaTime;
		Vector3 accel = Input.acceleration;
		// The coefficient is negative, so this presses the car down in proportion to speed
		// squared. At speed 10 with liftCofe -5 the push is 500 units against transform.up.
		float flJeepUpwardsForce = liftCofe * this.GetComponent<Rigidbody>().velocity.sqrMagnitude;
		if (!isDead) {
			if (!inAir) {
				this.GetComponent<Rigidbody>().AddForceAtPosition(flJeepUpwardsForce * transform.up, transform.position);
			}
			else {
				// In the air only 3% of the downforce applies. The vertical speed is eased toward
				// -400 with t = 0.04 * e^2 * deltaTime, about 0.0059 at 0.02 s, and all spin is
				// cancelled.
				this.GetComponent<Rigidbody>().AddForceAtPosition(0.03f * flJeepUpwardsForce * transform.up, transform.position);
				Vector3 vel = this.GetComponent<Rigidbody>().velocity;
				vel.y = Mathf.Lerp(vel.y, -400, 0.04f * Time.deltaTime * Mathf.Exp(2));
				this.GetComponent<Rigidbody>().velocity = vel;
				Vector3 spin = this.GetComponent<Rigidbody>().angularVelocity;
				spin.y = 0;
				spin.z = 0;
				spin.x = 0;
				this.GetComponent<Rigidbody>().angularVelocity = spin;
			}
		}
		if (!inAir) {
			if (canSteer) {
				accel.x = Mathf.Clamp(accel.x, -MaxRot, MaxRot);
				// Tilt sets the steer value the same way in every band; the bands only change
				// engine power. Stronger tilt gives less power: 4500 below 0.3, 3900 below 0.38,
				// 1700 beyond, with negative values in reverse. Below 0.1 the power is left as it
				// was. Example: tilt 0.2 with sensitivity 1 gives 0.2 * 0.7 * 1.3 = 0.182 and 4500
				// forward.
				if (Mathf.Abs(accel.x) < 0.1f) {
					AcceleromX = accel.x * 0.7f * (1 + steerSensitivity * 0.3f);
				}
				else if(Mathf.Abs(accel.x) < 0.3f) {
					AcceleromX = accel.x * 0.7f * (1 + steerSensitivity * 0.3f);
					if(isReverse == false) {
						currentEnginePower = 4500;
					}else {
						currentEnginePower = -4000;
					}
				}
				else if(Mathf.Abs(accel.x) < 0.38f) {
					AcceleromX = accel.x * 0.7f * (1 + steerSensitivity * 0.3f);
					if(isReverse == false) {
						currentEnginePower = 3900;
					}else {
						currentEnginePower = -3200;
					}
				}
				else {
					AcceleromX = accel.x * 0.7f * (1 + steerSensitivity * 0.3f);
					if(isReverse == false) {
						currentEnginePower = 1700;
					}else {
						currentEnginePower = -1000;
					}
				}
				// These lines only turn the wheel models: the y component of each local rotation
				// is eased toward a target. The front wheels move faster and further than the
				// rear.
				if (isAccelerometer) {
					Quaternion frontLeft = frontWheels[0].transform.localRotation;
					frontLeft.y = Mathf.Lerp(frontLeft.y, 0.53f * accel.x, Time.deltaTime * 7);
					frontWheels[0].transform.localRotation = frontLeft;
					Quaternion frontRight = frontWheels[1].transform.localRotation;
					frontRight.y = Mathf.Lerp(frontRight.y, 0.53f * accel.x, Time.deltaTime * 7);
					frontWheels[1].transform.localRotation = frontRight;
					Quaternion rearLeft = rearWheels[0].transform.localRotation;
					rearLeft.y = Mathf.Lerp(rearLeft.y, 0.3f * accel.x, Time.deltaTime * 4);
					rearWheels[0].transform.localRotation = rearLeft;
					Quaternion rearRight = rearWheels[1].transform.localRotation;
					rearRight.y = Mathf.Lerp(rearRight.y, 0.3f * accel.x, Time.deltaTime * 4);
					rearWheels[1].transform.localRotation = rearRight;
				}
				else {
					Quaternion frontLeft = frontWheels[0].transform.localRotation;
					frontLeft.y = Mathf.Lerp(frontLeft.y, rearTargetrot * 0.6f, Time.deltaTime * 7);
					frontWheels[0].transform.localRotation = frontLeft;
					Quaternion frontRight = frontWheels[1].transform.localRotation;
					frontRight.y = Mathf.Lerp(frontRight.y, rearTargetrot * 0.6f, Time.deltaTime * 7);
					frontWheels[1].transform.localRotation = frontRight;
					Quaternion rearLeft = rearWheels[0].transform.localRotation;
					rearLeft.y = Mathf.Lerp(rearLeft.y, rearTargetrot * 0.3f, Time.deltaTime * 4);
					rearWheels[0].transform.localRotation = rearLeft;
					Quaternion rearRight = rearWheels[1].transform.localRotation;
					rearRight.y = Mathf.Lerp(rearRight.y, rearTargetrot * 0.3f, Time.deltaTime * 4);
					rearWheels[1].transform.localRotation = rearRight;
				}
			}
		}
		else {
			airTime += Time.deltaTime;
			// While airborne, the tilt input is dropped and pitch spin is cancelled every frame.
			AcceleromX = 0;
			Vector3 spin = this.GetComponent<Rigidbody>().angularVelocity;
			spin.x = 0;
			this.GetComponent<Rigidbody>().angularVelocity = spin;
		}
		SoundEngine();
		if (isAccelerometer) {
			wpSteer = AcceleromX;
			wpSteer = Mathf.Clamp(wpSteer, -0.4f, 0.4f);
		}
		else if (canSteer && !inAir) {
			// The step grows as wpSteer nears targetX, since deltaTime is divided by the gap. When
			// the two are equal the division gives infinity, Lerp clamps that to 1, and wpSteer
			// lands on the target. It is then held to plus or minus 0.4.
			wpSteer = Mathf.Lerp(wpSteer, targetX, Time.deltaTime / Mathf.Abs(targetX - wpSteer) * 4);
			wpSteer = Mathf.Clamp(wpSteer, -0.4f, 0.4f);
		}
	}

	public virtual void FixedUpdate()
	{
		if (isDead) {
			canSteer = false;
		}
		if(inAir == false) {
			// localRotation.x is a quaternion component, not an angle. Below -0.15 sends SuperHill
			// and, once per climb, CatchPhrase. From -0.15 to -0.1 sends UpHill. Above -0.01 sends
			// NoHill and re-arms the phrase. Between -0.1 and -0.01 nothing is sent.
			if (transform.localRotation.x < -0.15f) {
				jeepCam.SendMessage("SuperHill");
				if (phrased == false && canTalk) {
					SendMessage("CatchPhrase");
					phrased = true;
				}
			}
			else {
				if (transform.localRotation.x < -0.1f) {
					jeepCam.SendMessage("UpHill");
				}
			}
			if (transform.localRotation.x > -0.01f) {
				jeepCam.SendMessage("NoHill");
				phrased = false;
			}
		}
		else {
			// In the air the body is pitched about the center of mass. Below 0.4 it turns 75
			// degrees per second, and below -0.1 both rotations apply, for 140 in total.
			if (transform.localRotation.x < 0.4f) {
				transform.RotateAround(centerOfMass.position, transform.right, Time.deltaTime * 75);
			}
			if (transform.localRotation.x < -0.1f) {
				transform.RotateAround(centerOfMass.position, transform.right, Time.deltaTime * 65);
			}
		}
		// Velocity in the car's own axes: x is sideways slip, z is forward speed. Friction runs
		// first so that the throttle and steering of the same step see the updated curve.
		Vector3 relativeVelocity = transform.InverseTransformDirection(this.GetComponent<Rigidbody>().velocity);
		UpdateFriction(relativeVelocity);
		UpdateDrag(relativeVelocity);
		ApplyThrottle(relativeVelocity);
		ApplySteering(relativeVelocity);
		// The car counts as airborne only when all four wheel colliders are off the ground.
		if (!wheels[0].collider.isGrounded && !wheels[1].collider.isGrounded && !wheels[2].collider.isGrounded && !wheels[3].collider.isGrounded) {
			inAir = true;
			SetYZrotation();
		}
		else {
			if (isReverse == false) {
				inAir = false;
			}
			else {
				inAir = false;
			}
		}
		if(hasCheckpoints) {
			CheckPointDistance();
		}
	}

	public virtual void SetupWheelColliders()
	{
		// The shared curve must exist before SetupWheel copies it onto each collider.
		SetupWheelFrictionCurve();
		int i = 0;
		foreach (Transform wObj in frontWheels) {
			wheels[i] = SetupWheel(wObj, true);
			i += 1;
		}
		foreach (Transform wObj in rearWheels) {
			wheels[i] = SetupWheel(wObj, false);
			i++;
		}
	}

	public virtual void SetupWheelFrictionCurve()
	{
		wfc = new WheelFrictionCurve();
		wfc.extremumSlip = 0.05f;
		wfc.extremumValue = 500.0f;
		wfc.asymptoteSlip = 0.1f;
		wfc.asymptoteValue = 250.0f;
		wfc.stiffness = 1.0f;
	}

	public virtual Wheel SetupWheel(Transform wheelTransform, bool isFrontWheel)
	{
		GameObject wheelColliderObj = new GameObject(wheelTransform.name + " Collider");
		wheelColliderObj.transform.position = wheelTransform.position;
		wheelColliderObj.transform.parent = transform;
		wheelColliderObj.transform.rotation = wheelTransform.rotation;
		// The collider object is created at the wheel model's position and rotation and is
		// parented to the car.
		WheelCollider wheelCollider = wheelColliderObj.AddComponent(typeof(WheelCollider)) as WheelCollider;
		wheelCollider.suspensionDistance = suspensionRange;
		JointSpring jointSpring = wheelCollider.suspensionSpring;
		if (isFrontWheel) {
			jointSpring.spring = suspensionSpringFront;
		}
		else {
			jointSpring.spring = suspensionSpringRear;
		}
		jointSpring.damper = suspensionDamper;
		wheelCollider.suspensionSpring = jointSpring;
		Wheel suspension = new Wheel();
		suspension.collider = wheelCollider;
		// Assigning the struct copies the curve into this collider.
		wheelCollider.sidewaysFriction = wfc;
		suspension.wheelGraphic = wheelTransform;
		suspension.tireGraphic = wheelTransform;
		// Radius is half the rendered height of the wheel model. It also overwrites the
		// wheelRadius field, so the field ends with the last wheel's value.
		wheelRadius = suspension.wheelGraphic.GetComponent<Renderer>().bounds.size.y / 2;
		suspension.collider.radius = wheelRadius;
		if (isFrontWheel) {
			suspension.steerWheel = true;
			// Front wheel models are reparented under a new steer column object placed at the same
			// pose. Rear wheels are only flagged as drive wheels.
			wheelColliderObj = new GameObject(wheelTransform.name + " Steer Column");
			wheelColliderObj.transform.position = wheelTransform.position;
			wheelColliderObj.transform.rotation = wheelTransform.rotation;
			wheelColliderObj.transform.parent = transform;
			wheelTransform.parent = wheelColliderObj.transform;
		}
		else {
			suspension.driveWheel = true;
		}
		
		return suspension;
	}

	public virtual void SetupCenterOfMass()
	{
		if (centerOfMass != null) {
			// localPosition is relative to the marker's parent, so it matches the body's local
			// space only when the marker is a direct child of the car.
			GetComponent<Rigidbody>().centerOfMass = centerOfMass.localPosition;
		}
	}

	public virtual void UpdateDrag(Vector3 relativeVelocity)
	{
		// Quadratic drag opposing each local axis: a forward speed of 10 with a z multiplier of 1
		// gives -100.
		Vector3 vel = new Vector3(-relativeVelocity.x * Mathf.Abs(relativeVelocity.x), -relativeVelocity.y * Mathf.Abs(relativeVelocity.y), -relativeVelocity.z * Mathf.Abs(relativeVelocity.z));
		Vector3 fDrag = Vector3.Scale(dragMultiplier, vel);
		// Sliding state, entered when the x multiplier is below its starting value. Sideways drag
		// is divided by speed relative to topSpeed, forward drag is raised by up to double when
		// moving straight ahead, and a further term along the velocity grows with the speed ratio.
		if (initialDragMultiplierX > dragMultiplier.x) {
			fDrag.x = fDrag.x / (relativeVelocity.magnitude / topSpeed);
			fDrag.z = fDrag.z * (1 + Mathf.Abs(Vector3.Dot(this.GetComponent<Rigidbody>().velocity.normalized, transform.forward)));
			fDrag = fDrag + this.GetComponent<Rigidbody>().velocity * Mathf.Clamp01 ( this.GetComponent<Rigidbody>().velocity.magnitude / topSpeed);
		}
		else {
			// Sideways drag is multiplied by topSpeed over the current speed.
			fDrag.x = fDrag.x * (topSpeed / relativeVelocity.magnitude);
		}
		// At low slip, drag becomes linear and replaces the x value above. Slip 3 with multiplier
		// 2 gives -6. This also covers a standing car, where the speed ratio above divides by
		// zero.
		if (Mathf.Abs(relativeVelocity.x) < 5) {
			fDrag.x = -relativeVelocity.x * dragMultiplier.x;
		}
		// Scaled by mass and step time, so the multipliers behave like accelerations.
		GetComponent<Rigidbody>().AddForce(transform.TransformDirection(fDrag) * GetComponent<Rigidbody>().mass * Time.deltaTime);
	}

	public virtual void UpdateFriction(Vector3 relativeVelocity)
	{
		// Grip falls with sideways slip squared. At slip 10, extremum drops from 300 to 200 and
		// asymptote from 150 to 100; from about 17.3 upward both reach 0.
		float alignedRelativeVelocity = relativeVelocity.x * relativeVelocity.x;
		wfc.extremumValue = Mathf.Clamp(300 - alignedRelativeVelocity, 0.0f, 300.0f);
		wfc.asymptoteValue = Mathf.Clamp(150 - alignedRelativeVelocity / 2, 0.0f, 150.0f);
		// The same curve is used for forward and sideways friction on every wheel.
		foreach (Wheel wheel in wheels) {
			wheel.collider.sidewaysFriction = wfc;
			wheel.collider.forwardFriction = wfc;
		}
	}

	public virtual void ApplyThrottle(Vector3 relativeVelocity)
	{
		float forwardForce = 0;
		float backwardForce = 0;
		// Both branches give the same push: the sign of throttle times currentEnginePower times
		// mass, along forward and scaled by step time. Negative power in reverse drives backward.
		if (this.HaveTheSameSign(relativeVelocity.z, throttle)) {
			forwardForce = Mathf.Sign(throttle) * currentEnginePower * this.GetComponent<Rigidbody>().mass;
		}
		else {
			backwardForce = Mathf.Sign(throttle) * currentEnginePower * this.GetComponent<Rigidbody>().mass;
		}
		this.GetComponent<Rigidbody>().AddForce(transform.forward * Time.deltaTime * (forwardForce + backwardForce));
	}

	public virtual void ApplySteering(Vector3 relativeVelocity)
	{
		// rAngle is about 3 at any steer. wpSteer 0.4 gives 3 / sin(84°), about 3.017. The turn
		// rate is forward speed over rAngle, clamped to a tenth of the speed-based turn limit.
		float rAngle = 3.0f / Mathf.Sin((90 - (wpSteer * 15)) * Mathf.Deg2Rad);
		float rSpeed = EvaluateSpeedToTurn(this.GetComponent<Rigidbody>().velocity.magnitude);
		float tVelocity = Mathf.Clamp((relativeVelocity.z / rAngle), -rSpeed / 10, rSpeed / 10);
		// Example: forward 20 at topSpeed 100 gives a limit of 13, clamped to 1.3. At 0.02 s with
		// steer 0.4 that turns about 1.3 * 57.3 * 0.02 * 0.4 * 5, about 3 degrees, around a pivot
		// shifted sideways by rAngle * wpSteer.
		transform.RotateAround(transform.position + rotAroundPoint + transform.right * rAngle * wpSteer, transform.up, tVelocity * Mathf.Rad2Deg * Time.deltaTime * wpSteer * 5);
		// While sliding, an extra yaw about the midpoint of the front wheels peaks at half
		// topSpeed. At speed 50 of 100 it is 50 * 0.5 * 2 * 0.02, 1 degree per step, times
		// handBrake.
		if (initialDragMultiplierX > dragMultiplier.x) {
			float handBrake = Mathf.Sign(wpSteer);
			if (wpSteer == 0) {
				if (Mathf.Abs(this.GetComponent<Rigidbody>().angularVelocity.y) < 1) {
					// With no steer input and little yaw either way, the handbrake spin direction is
					// random.
					handBrake = UnityEngine.Random.Range(-1.0f, 1.0f);
				}
				else {
					// The sliding spin keeps going in the direction the car is already yawing.
					handBrake = this.GetComponent<Rigidbody>().angularVelocity.y;
				}
			}
			transform.RotateAround(transform.TransformPoint((frontWheels[0].localPosition + frontWheels[1].localPosition) * 0.5f), transform.up, this.GetComponent<Rigidbody>().velocity.magnitude * Mathf.Clamp01 (1 - (this.GetComponent<Rigidbody>().velocity.magnitude / topSpeed)) * handBrake * Time.deltaTime * 2);
		}
	}

	public virtual void CheckPointDistance()
	{
		Vector3 closestOffset;
		closestOffset = new Vector3();
		checkCooldownTimer += Time.deltaTime;
		// At the first checkpoint the search restarts from entry 1.
		if (curCPNum == 0) {
			closestPoint = allCPs[1];
		}
		// Distances ignore height: each target uses the car's own y before conversion to local
		// space.
		closestOffset = this.transform.InverseTransformPoint(new Vector3(closestPoint.position.x, this.transform.position.y, closestPoint.position.z));
		for(int pass=0; pass<allCPs.Length; pass++) {	
			// Only checkpoints after the current one are candidates, so the index never moves
			// back.
			for(int i=curCPNum+1; i<allCPs.Length; i++) {
				if(i <= allCPs.Length) {
					Vector3 offset;
					offset = this.transform.InverseTransformPoint(allCPs[i].position.x, this.transform.position.y, allCPs[i].position.z);
					if(offset.magnitude < closestOffset.magnitude) {
						closestPoint = allCPs[i];
						closestOffset = offset;
					}
				}
			}
		}
		// Inside 55 units of a new checkpoint, Good is sent on every step while in range, but the
		// respawn point advances only after 3 seconds since the last advance.
		if(closestOffset.magnitude < 55 && Array.IndexOf(allCPs, closestPoint) != curCPNum) {
			if (canTalk) {
				SendMessage("Good");
			}
			if (checkCooldownTimer > 3) {
				curCPNum = Array.IndexOf(allCPs, closestPoint);
				if(curCPNum < numberOfCPs) {
					currentCheckpoint = allCPs[curCPNum];
					checkCooldownTimer = 0;
				}
			}
		}
	}

	public virtual void CheckPointDie()
	{
		if (hasCheckpoints == true) {
			// A life is lost only if the car has passed the first checkpoint. With lives left it
			// respawns and ResetHP is sent; otherwise Cheesed is sent.
			if (curCPNum != 0)
			{
				howManyPizzas--;
			}
			if (howManyPizzas > 0)
			{
				StartCoroutine(ResetCar());
				this.SendMessage("ResetHP");
			}
			else
			{
				this.SendMessage("Cheesed");
			}
		}else {
			this.SendMessage("Cheesed");
		}
	}

	public virtual void CheckPointDamage()
	{
		// Unlike CheckPointDie, no life is taken here; the car only respawns while any remain.
		if (howManyPizzas > 0) {
			StartCoroutine(ResetCar());
			this.SendMessage("ResetHP");
		}else {
			this.SendMessage("Cheesed");
		}
	}

	public virtual IEnumerator ResetCar()
	{
		// Receives the remaining life count.
		MenuGuy.SendMessage("BlinkTime", howManyPizzas);
		transform.position = currentCheckpoint.position;
		transform.rotation = currentCheckpoint.rotation;
		Vector3 vel = this.rigidbody.velocity;
		vel.x = 0;
		vel.y = 0;
		vel.z = 0;
		this.rigidbody.velocity = vel;
		Vector3 spin = this.rigidbody.angularVelocity;
		spin.x = 0;
		spin.y = 0;
		spin.z = 0;
		this.rigidbody.angularVelocity = spin;
		// The camera is moved 5 units above the checkpoint.
		jeepCam.transform.position = currentCheckpoint.position + new Vector3(0, 5, 0);
		targetX = 0;
		isReverse = false;
		rotAroundPoint = new Vector3(0, 0, 3);
		targetX = 0;
		AcceleromX = 0;
		wpSteer = 0;

		// Marking the car airborne blocks Update's steering until the next ground check in
		// FixedUpdate. Power is held at 0 for 0.05 seconds, then set to 4500 rather than
		// enginePower.
		inAir = true;
		currentEnginePower = 0;
		yield return new WaitForSeconds(0.05f);
		currentEnginePower = 4500;
	}

	public virtual void SetYZrotation()
	{
	}

	public virtual bool HaveTheSameSign(float first, float second)
	{
		// Mathf.Sign returns 1 for zero, so zero counts as positive here.
		return (Mathf.Sign(first) != Mathf.Sign(second)) ? false : true;
	}

	public virtual float EvaluateSpeedToTurn(float speed)
	{
		float sAngle;
		// Above half topSpeed the limit is minimumTurn. Below it, it rises linearly to maximumTurn
		// at rest: speed 20 of 100 gives factor 0.6 and 10 + 0.6 * 5 = 13.
		if (speed > topSpeed / 2) {
			sAngle = minimumTurn;
		}
		else {
			float speedFactor = 1 - (speed / (topSpeed / 2));
			sAngle = minimumTurn + (speedFactor * (maximumTurn - minimumTurn));
		}
		return sAngle;
	}

	public virtual void SoundEngine()
	{
		// This uses the speed. For example, 50 at topSpeed 100 gives 0.5 * 1.6 + 0.75 = 1.55,
		// rounded to two decimals.
		float pitch = GetComponent<Rigidbody>().velocity.magnitude / topSpeed * 1.6f + 0.75f;
		pitch = Mathf.Round(pitch * 100) / 100;
		audYo.pitch = pitch;
	}

	public virtual void Reverse()
	{
		isReverse = true;
		// The steering pivot moves behind the car in reverse and ahead of it going forward.
		rotAroundPoint = new Vector3(0, 0, -3);
		if(canSteer) {
			// Update replaces this power each frame once tilt reaches 0.1 while grounded and
			// steerable.
			currentEnginePower = -4000;
		}
	}

	public virtual void Forwards()
	{
		isReverse = false;
		rotAroundPoint = new Vector3(0, 0, 3);
		if(canSteer) {
			currentEnginePower = enginePower;
		}
	}

	public virtual void ResumeMovement()
	{
		canSteer = true;
		currentEnginePower = enginePower;
		rotAroundPoint = new Vector3(0, 0, 3);
	}

	public virtual void Stop()
	{
		currentEnginePower = 0;
		canSteer = false;
	}

	public virtual void Lava()
	{
		canSteer = false;
		currentEnginePower = 0;
		// Gravity is switched off and a slow sinking drift is set. isDead then stops Update's
		// forces, and FixedUpdate keeps steering off.
		GetComponent<Rigidbody>().useGravity = false;
		Vector3 vel = GetComponent<Rigidbody>().velocity;
		vel.x = 0;
		vel.y = -2;
		vel.z = 1.7f;
		GetComponent<Rigidbody>().velocity = vel;
		isDead = true;
		// Counted deaths are reported by WinFreeze as ThisMuchDeath.
		deathTally += 1;
	}

	public virtual void Dead()
	{
		// Disabling the collider is what keeps this separate from Lava, along with zeroing
		// velocity.
		GetComponent<Collider>().enabled = false;
		canSteer = false;
		currentEnginePower = 0;
		isDead = true;
		Vector3 vel = GetComponent<Rigidbody>().velocity;
		vel.x = 0;
		vel.y = 0;
		vel.z = 0;
		GetComponent<Rigidbody>().velocity = vel;
	}

	public virtual void SteerNum(float num)
	{
		// 0 selects tilt steering; any other value selects the touch targets.
		if(num == 0) {
			isAccelerometer = true;
		}else {
			isAccelerometer = false;
		}
	}

	public virtual void SteerSense(float num)
	{
		steerSensitivity = num;
	}

	public virtual void RightSteer()
	{
		rearTargetrot = 0.7f;
		if(inAir == false) {
			// Sensitivity 1 gives a target of 0.6, but Update clamps wpSteer to 0.4. Only the
			// wheel model target changes while airborne.
			targetX = 0.3f + 0.3f * steerSensitivity;
			steeredRight = true;
		}
	}

	public virtual void LeftSteer()
	{
		rearTargetrot = -0.7f;
		if(inAir == false) {
			targetX = -0.3f - 0.3f * steerSensitivity;
			steeredLeft = true;
		}
	}

	public virtual void Brakes()
	{
		if(inAir == false) {
			Reverse();
		}
	}

	public virtual void StopRightSteer()
	{
		steeredRight = false;
		// If the opposite side is still held, steering swings to it instead of centring.
		if(steeredLeft) {
			targetX = -0.3f - 0.3f * steerSensitivity;
		}else {
			targetX = 0;
			rearTargetrot = 0;
		}
	}

	public virtual void StopLeftSteer()
	{
		steeredLeft = false;
		if(steeredRight) {
			targetX = 0.3f + 0.3f * steerSensitivity;
		}else {
			targetX = 0;
			rearTargetrot = 0;
		}
	}

	public virtual void StopBrakes()
	{
		Forwards();
	}

	public virtual void WinFreeze(GameObject medalObj)
	{
		// Win is sent only if a catchphrase was spoken and not yet re-armed by flat ground.
		if(canTalk) {
			if(phrased) {
				SendMessage("Win");
				phrased = false;
			}
		}
		medalObj.SendMessage("ThisMuchAir", airTime);
		medalObj.SendMessage("ThisMuchSpeed", LevelSpeed);
		medalObj.SendMessage("ThisMuchDeath", deathTally);
		medalObj.SendMessage("ThisMuchPizza", howManyPizzas);
		rigidbody.velocity = Vector3.zero;
	}

	public virtual void PizzaCheat()
	{
		// Points the respawn at the current checkpoint, gives 1000 lives and turns checkpoint
		// tracking on.
		currentCheckpoint = allCPs[curCPNum];
		howManyPizzas = 1000;
		hasCheckpoints = true;
	}

	public virtual void HowManyPizzas(int num)
	{
		howManyPizzas = num;
	}

	public virtual void Main()
	{
		// Must run before Start, since SetupWheelColliders writes into this array by index.
		wheels = new Wheel[frontWheels.Length + rearWheels.Length];
	}
}
