/*
 * Drives a wheeled Rigidbody along waypoints. Awake sizes the wheel array, and Start then builds
 * one WheelCollider per wheel transform, sets the centre of mass, records the starting drag
 * multiplier and collects waypoints. Each FixedUpdate applies friction, drag, throttle and
 * steering, sets inAir from the wheels' ground contact, and, while isAutomatic is on, steers
 * toward the current waypoint and picks engine power from how sharp the turn is. Update adds
 * downforce or in-air handling and eases the wheel graphics toward the steering value. Forwards
 * starts the drive, and Stop and Dead cut power.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Wider_C: MonoBehaviour{


	public Vector3 rotAroundPoint;

	public bool inAir;

	public float preWpSteering;
	public float wpSteer;
	public float wheelRadius = 0.4f;
	public float suspensionRange = 0.1f;
	public float suspensionDamper = 50;
	public float suspensionSpringFront = 12000;
	public float suspensionSpringRear = 12000;
	public Vector3 dragMultiplier = new Vector3(2,5,1);
	public float throttle;

	public Transform centerOfMass;

	public Transform[] frontWheels;
	public Transform[] rearWheels;

	private Wheel[] wheels ;
	private WheelFrictionCurve wfc;

	public float topSpeed = 100;
	public int maximumTurn = 15;
	public int minimumTurn = 10;
	public float currentEnginePower = 4000f;
	public float enginePower = 15000;
	public float liftCofe = -80;
	private float initialDragMultiplierX= 10f;

	public float MaxRot = 45;

	public int CurrentWP;
	public Transform wpContainer;
	public Transform[] wpoints;

	public float NumberofWaypoints = 10;

	public float LaneWPtrackSpeed = 4;

	public bool isAutomatic;

	public GameObject explosion;
	public Animator aniMaster;

	/// <summary>
	/// Main sizes wheels to the front count plus the rear count. SetupWheelColliders in Start fills
	/// that array, so Main has to run first.
	/// </summary>
	public virtual void Awake () {

		Main();
	}

	public virtual void Start () {

		SetupWheelColliders();
		SetupCenterOfMass();
		// This snapshot is what UpdateDrag and ApplySteering compare against. Their drift branches
		// only run if dragMultiplier.x is later set lower than this value.
		initialDragMultiplierX = dragMultiplier.x;

		GetWaypoints();
	}

	public virtual void Update () {

		Vector3 relativeVelocity = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);

		// liftCofe is negative, so this pushes down in proportion to squared speed. With the
		// default -80, a speed of 10 gives -8000 along transform.up.
		float force =  liftCofe * GetComponent<Rigidbody>().velocity.sqrMagnitude;

		if (!inAir) {
			GetComponent<Rigidbody>().AddForceAtPosition(force * transform.up,transform.position);
			// This eases the raw quaternion x component, not an angle, toward 0 at rate 5.
			float newX = Mathf.Lerp(transform.localRotation.x,0,Time.deltaTime  *  5);
			var quat = transform.localRotation;
			quat.x  = newX; transform.localRotation = quat;
		} else {
			// In the air, only 3% of the downforce applies. Vertical speed is then pulled toward
			// -300 with a factor of 0.05·e²≈0.369 per second, which is about 0.006 per frame at 60
			// fps.
			GetComponent<Rigidbody>().AddForceAtPosition(0.03f  *  force * transform.up,transform.position);

			float ver = Mathf.Lerp(GetComponent<Rigidbody>().velocity.y,-300,0.05f * Time.deltaTime  *  Mathf.Exp(2f));
			Vector3 vel = GetComponent<Rigidbody>().velocity;
			vel.y = ver;
			GetComponent<Rigidbody>().velocity = vel;

			// All three angular velocity components are zeroed, so the body does not spin while
			// airborne.
			Vector3 angVel = GetComponent<Rigidbody>().angularVelocity;
			angVel.y = 0;
			GetComponent<Rigidbody>().angularVelocity = angVel;
			angVel = GetComponent<Rigidbody>().angularVelocity;
			angVel.z = 0;
			GetComponent<Rigidbody>().angularVelocity = angVel;
			angVel = GetComponent<Rigidbody>().angularVelocity;
			angVel.x = 0;
			GetComponent<Rigidbody>().angularVelocity = angVel;
		}

		if (!inAir) {
			// Front wheels ease toward 0.53×preWpSteering at rate 7, and rear wheels toward
			// 0.3×preWpSteering at rate 4. Indices 0 and 1 are read, so each array needs at least
			// two entries.
			float front0Y = Mathf.Lerp(frontWheels[0].transform.localRotation.y,0.53f  *  preWpSteering,Time.deltaTime  *  7);
			var front0Rot = frontWheels[0].transform.localRotation;
			front0Rot.y  = front0Y; frontWheels[0].transform.localRotation = front0Rot;
			float front1Y = Mathf.Lerp(frontWheels[1].transform.localRotation.y,0.53f  *  preWpSteering,Time.deltaTime  *  7);
			var front1Rot = frontWheels[1].transform.localRotation;
			front1Rot.y  = front1Y; frontWheels[1].transform.localRotation = front1Rot;

			float rear0Y = Mathf.Lerp(rearWheels[0].transform.localRotation.y,0.3f  *  preWpSteering,Time.deltaTime  *  4);
			var rear0Rot = rearWheels[0].transform.localRotation;
			rear0Rot.y  = rear0Y; rearWheels[0].transform.localRotation = rear0Rot;
			float rear1Y = Mathf.Lerp(rearWheels[1].transform.localRotation.y,0.3f  *  preWpSteering,Time.deltaTime  *  4);
			var rear1Rot = rearWheels[1].transform.localRotation;
			rear1Rot.y  = rear1Y; rearWheels[1].transform.localRotation = rear1Rot;

			SoundEngine();
		}
	}


	public virtual void FixedUpdate () {

		Vector3 relativeVelocity = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);

		UpdateFriction(relativeVelocity);
		UpdateDrag(relativeVelocity);
		ApplyThrottle(relativeVelocity);
		ApplySteering(relativeVelocity);

		// The car counts as airborne only if none of the first four wheel colliders is grounded.
		if (
			!wheels[0].collider.isGrounded  &&
			!wheels[1].collider.isGrounded  &&
			!wheels[2].collider.isGrounded  &&
			!wheels[3].collider.isGrounded
			)
			inAir = true;
		else
			inAir = false;

		if (isAutomatic) {
			NavigateTowardsWaypoint();
			// NavigateTowardsWaypoint can switch isAutomatic off after the last waypoint.
			// Returning here keeps its power of 350 from being overwritten below.
			if (!isAutomatic) return;
			// Steering is scaled by 0.7 in every band, and only the power changes. For example,
			// |preWpSteering| 0.35 gives 3900. Below 0.1 the power is left as it is, for example
			// enginePower from Forwards.
			if (Mathf.Abs(preWpSteering) <  (0.1f)) { // if on the straight go at max 
				wpSteer = preWpSteering * 0.7f;
			} else if (Mathf.Abs(preWpSteering) <  (0.3f)) { // if we turn right okay
				wpSteer = preWpSteering * 0.7f;
				currentEnginePower = 4500;
			} else if (Mathf.Abs(preWpSteering) <  (0.38f)) { // a little more 
				wpSteer = preWpSteering * 0.7f;
				currentEnginePower = 3900;
			} else { // if it is right angle let it go slowly 
				wpSteer = preWpSteering * 0.7f;
				currentEnginePower = 1700;
			}
		}
	}

	public virtual void GetWaypoints () {

		// GetComponentsInChildren includes the container's own Transform, so it is the first entry
		// in wpoints.
		if (wpContainer != null) wpoints = wpContainer.GetComponentsInChildren<Transform>();
	}

	public virtual void SetupWheelColliders () {

		SetupWheelFrictionCurve();
		int index= 0;
		// Front wheels fill the first slots and rear wheels follow, in the same order as the
		// arrays.
		foreach (Transform wheel in frontWheels) {
			wheels[index] = SetupWheel(wheel, true);
			index++;
		}

		foreach (Transform wheel in rearWheels) {
			wheels[index] = SetupWheel(wheel, false);
			index++;
		}
	}

	public virtual void SetupWheelFrictionCurve () {
		wfc = new WheelFrictionCurve();
		wfc.extremumSlip  = 0.05f;
		wfc.extremumValue = 500;
		wfc.asymptoteSlip = 0.1f;
		wfc.asymptoteValue = 250;
		wfc.stiffness = 1;
	}

	/// <summary>
	/// A child GameObject with a WheelCollider is created at the wheel graphic's pose, and its
	/// radius is half the renderer's height. The shared wheelRadius field is overwritten on each
	/// call, so it keeps the last wheel's value. Front wheels are marked steer wheels and rear
	/// wheels drive wheels.
	/// </summary>
	public virtual Wheel SetupWheel (Transform wheelTransform , bool isFrontWheel ) {

		GameObject wheelColliderGameObject = new GameObject(wheelTransform.name + " Collider");
		wheelColliderGameObject.transform.position = wheelTransform.position;
		wheelColliderGameObject.transform.parent = transform;
		wheelColliderGameObject.transform.rotation = wheelTransform.rotation;
		WheelCollider wheelCollider = wheelColliderGameObject.AddComponent(typeof(WheelCollider)) as WheelCollider;

		wheelCollider.suspensionDistance = suspensionRange;


		JointSpring js = wheelCollider.suspensionSpring;
		if (isFrontWheel) js.spring = suspensionSpringFront;
		else js.spring = suspensionSpringRear;
		
		js.damper = suspensionDamper;
		wheelCollider.suspensionSpring = js;

		Wheel thisWheel = new Wheel();
		thisWheel.collider = wheelCollider;
		
		wheelCollider.sidewaysFriction = wfc;
		
		thisWheel.wheelGraphic = wheelTransform;
		thisWheel.tireGraphic = wheelTransform;
		wheelRadius = thisWheel.wheelGraphic.GetComponent<Renderer>().bounds.size.y / 2;

		thisWheel.collider.radius = wheelRadius;


		if (isFrontWheel)	{
			thisWheel.steerWheel = true;
			wheelColliderGameObject = new GameObject(wheelTransform.name + " Steer Column");
			wheelColliderGameObject.transform.position = wheelTransform.position;
			wheelColliderGameObject.transform.rotation = wheelTransform.rotation;
			wheelColliderGameObject.transform.parent = transform;
			// The front wheel graphic is reparented under its steer column, so the localRotation
			// that Update eases is now relative to that column.
			wheelTransform.parent = wheelColliderGameObject.transform;	
		}	
		else thisWheel.driveWheel = true;	
		return thisWheel;
	}


	public virtual void SetupCenterOfMass () {
		// localPosition is used as the body's centre of mass, so it only matches when centerOfMass
		// is a direct child of this object.
		if (centerOfMass != null) GetComponent<Rigidbody>().centerOfMass = centerOfMass.localPosition;
	}


	public virtual void UpdateDrag (Vector3 relativeVelocity ) {

		// Drag is quadratic and opposes each local axis. A local x speed of 3 gives -9 before it
		// is scaled per axis by dragMultiplier.
		Vector3 localDrag = new Vector3(-relativeVelocity.x * Mathf.Abs(relativeVelocity.x),-relativeVelocity.y * Mathf.Abs(relativeVelocity.y),-relativeVelocity.z * Mathf.Abs(relativeVelocity.z));
		Vector3 relativeForce = Vector3.Scale(dragMultiplier, localDrag);

		// In the drift branch, lateral drag is divided by the speed ratio and forward drag grows
		// with alignment. Otherwise lateral drag is multiplied by topSpeed/speed, so at speed 50
		// with topSpeed 100 it doubles.
		if (initialDragMultiplierX > dragMultiplier.x) {
			relativeForce.x = relativeForce.x / (relativeVelocity.magnitude / topSpeed);

			relativeForce.z = relativeForce.z * (1 + Mathf.Abs(Vector3.Dot(GetComponent<Rigidbody>().velocity.normalized, transform.forward)));

			relativeForce += GetComponent<Rigidbody>().velocity * Mathf.Clamp01(GetComponent<Rigidbody>().velocity.magnitude / topSpeed);
		} else relativeForce.x *= topSpeed / relativeVelocity.magnitude;
		
		// Below 5 units/s of sideways speed, linear drag replaces the quadratic result. A sideways
		// speed of 2 with a multiplier of 2 gives -4.
		if (Mathf.Abs(relativeVelocity.x) < 5) relativeForce.x = -relativeVelocity.x * dragMultiplier.x;
		
		// Scaling by mass and deltaTime makes the push the same for any body mass.
		GetComponent<Rigidbody>().AddForce(transform.TransformDirection(relativeForce) * GetComponent<Rigidbody>().mass * Time.deltaTime);

	}

	public virtual void UpdateFriction (Vector3 relativeVelocity ) {
		float sqrVelocity = relativeVelocity.x * relativeVelocity.x;

		// Grip falls with the square of sideways speed. A sideways speed of 10 gives an extremum
		// of 200 and an asymptote of 100, and both reach 0 at about 17.3. The same curve becomes
		// both the forward and sideways friction of every wheel.
		wfc.extremumValue = Mathf.Clamp(300 - sqrVelocity,0,300);
		wfc.asymptoteValue = Mathf.Clamp(150 - sqrVelocity / 2,0,150);
		
		foreach (Wheel wheel in wheels) {
			wheel.collider.sidewaysFriction = wfc;
			wheel.collider.forwardFriction = wfc;
		}
	}

	public virtual void ApplyThrottle (Vector3 relativeVelocity ) {

		float forwardEnginePower = 0;
		float backwardsEnginePower = 0;
		
		// Both branches compute the same value, sign(throttle)×currentEnginePower×mass.
		// Mathf.Sign(0) is 1, so with throttle at 0 the car is pushed forward, or backward when
		// Stop makes the power negative.
		if (HaveTheSameSign(relativeVelocity.z,throttle)) forwardEnginePower = Mathf.Sign(throttle) * currentEnginePower  *  GetComponent<Rigidbody>().mass;
		else backwardsEnginePower = Mathf.Sign(throttle) * currentEnginePower  *  GetComponent<Rigidbody>().mass;
		
		GetComponent<Rigidbody>().AddForce(transform.forward * Time.deltaTime  *  (forwardEnginePower + backwardsEnginePower));
	}

	public virtual void ApplySteering (Vector3 relativeVelocity ) {

		float turnInput = (1000  *  wpSteer);				
		turnInput = Mathf.Clamp(turnInput,-0.5f,0.5f);
		
		// With wpSteer 0 the radius is 3, and with wpSteer 1 it is 3/sin75°≈3.11.
		float turnradius = 3 / Mathf.Sin((90 - (wpSteer * 15)) * Mathf.Deg2Rad);
		float maxTurn = EvaluateSpeedToTurn(GetComponent<Rigidbody>().velocity.magnitude);

		// The turn rate is capped at maxTurn/10. At standstill with the defaults, maxTurn is 15,
		// so the cap is ±1.5.
		float angularVelocity = Mathf.Clamp(relativeVelocity.z / turnradius, -maxTurn / 10, maxTurn / 10);
		
		// The pivot sits beside the car by turnradius×wpSteer, and the angle is also scaled by
		// wpSteer×5, so zero steer gives no rotation.
		transform.RotateAround(transform.position + rotAroundPoint + transform.right * turnradius * wpSteer, transform.up, angularVelocity * Mathf.Rad2Deg * Time.deltaTime * wpSteer * 5);


		Vector3 point1 = transform.position + rotAroundPoint + transform.right * turnradius * wpSteer;
		Vector3 point2 = point1 + Vector3.up * 5;
		Debug.DrawLine(point1, point2, Color.red);



		if (initialDragMultiplierX > dragMultiplier.x){
			float DriftRot =  Mathf.Sign(wpSteer);
			// With no steer input, the drift turns in the direction of the current spin when the
			// spin is at least 1 either way, and otherwise in a random direction.
			if (wpSteer == 0) if (Mathf.Abs(GetComponent<Rigidbody>().angularVelocity.y) >= 1) DriftRot = GetComponent<Rigidbody>().angularVelocity.y; else DriftRot = Random.Range(-1f,1f);
			// The drift spins around the midpoint of the front wheels at
			// speed×(1−speed/topSpeed)×2 degrees per second, which peaks at half topSpeed.
			transform.RotateAround(transform.TransformPoint((frontWheels[0].localPosition + frontWheels[1].localPosition) * 0.5f),transform.up,GetComponent<Rigidbody>().velocity.magnitude * Mathf.Clamp01(1 - (GetComponent<Rigidbody>().velocity.magnitude / topSpeed)) * DriftRot * Time.deltaTime  *  2);
		}
	}

	public virtual void NavigateTowardsWaypoint () {
		
		// The waypoint is flattened to the car's height, so x/magnitude is the sine of its
		// horizontal bearing: -1 is fully left and 1 fully right.
		Vector3 dirToWP = transform.InverseTransformPoint(new Vector3(wpoints[CurrentWP].position.x,transform.position.y,wpoints[CurrentWP].position.z));
		preWpSteering = Mathf.Lerp(preWpSteering, dirToWP.x / dirToWP.magnitude, Time.deltaTime * LaneWPtrackSpeed);
		// A waypoint counts as reached within 30 units. Past NumberofWaypoints, or past the last
		// waypoint there is, the car stops driving itself and creeps on at low power.
		if (dirToWP.magnitude <  (30)) CurrentWP ++;
		if (CurrentWP >= NumberofWaypoints || CurrentWP >= wpoints.Length){
			isAutomatic = false;
			currentEnginePower = 350;
		} 
	}

	/// <summary>
	/// Mathf.Sign returns 1 for 0, so zero paired with any positive value counts as the same sign.
	/// </summary>
	public virtual bool HaveTheSameSign (float first , float second ) {
		
		if (Mathf.Sign(first) != Mathf.Sign(second)) 
			return false;
		else return true;
	}

	/// <summary>
	/// With the defaults and topSpeed 100, a speed of 25 gives t=0.5 and a turn of 12.5, and any
	/// speed above 50 gives 10.
	/// </summary>
	public virtual float EvaluateSpeedToTurn (float speed ) {
		
		//if speed is in lower half
		if (speed <= topSpeed / 2){
			
			//calculate ratio (1 = slow, 0 = fast)
			float t = 1 - (speed / (topSpeed / 2));
			
			//lerp
			return minimumTurn + t * (maximumTurn - minimumTurn);
		}
		//if speed is in upper half
		else
			
			//Clamp it
			return minimumTurn;
	}

	public virtual void SoundEngine () {	

		float engineSound =  (GetComponent<Rigidbody>().velocity.z) / topSpeed + 1;


		engineSound = Mathf.Round(engineSound * 100) / 100;


	}

	/// <summary>
	/// This starts automatic driving with the steering pivot 3 units forward and full enginePower.
	/// </summary>
	public virtual void Forwards () {

		rotAroundPoint = new Vector3(0,0,3);

		currentEnginePower = enginePower;
		isAutomatic = true;
	}

	/// <summary>
	/// Negative power makes ApplyThrottle push backward, and the explosion object is shown for 0.25
	/// s.
	/// </summary>
	public virtual IEnumerator Stop () {

		aniMaster.SetBool("isHit", true);
		isAutomatic = false;
		currentEnginePower =  (-500);
		explosion.SetActive(true);
		yield return new WaitForSeconds(0.25f);

		explosion.SetActive(false);

	}

	/// <summary>
	/// Only power is zeroed. While isAutomatic is still on, FixedUpdate's steering bands set it
	/// again.
	/// </summary>
	public virtual void Dead () {

		currentEnginePower = 0;

	}

	public virtual void Main () {

		wheels = new Wheel[frontWheels.Length + rearWheels.Length];
	}
}
