/*
 * Drives a rigidbody vehicle along a chain of waypoint transforms, or from device tilt and touch
 * input when not automatic. Start builds a wheel collider for each wheel transform, sets the
 * center of mass and collects the waypoints; SetupWheelColliders writes into the wheels array,
 * which Main sizes, so Main has to run first. Each Update pushes the body along its up axis by
 * squared speed, eases its rotation, turns tilt into AcceleromX and a power band, turns the wheel
 * graphics, and switches reverse on touches. Each FixedUpdate applies friction, drag, throttle and
 * steering from the local velocity, decides inAir from the wheel colliders, and sets wpSteer from
 * waypoint navigation or from tilt. The two loops share state through currentEnginePower,
 * preWpSteering, AcceleromX, wpSteer and inAir.
 */
using UnityEngine;

//information on how to set this vehicle up
//1)put collider in middle layer of jeep
//2)make collider size smaller by dragging box collider on unity edit mode till it fits properly
//3)for small wheels,its better to take it to z = 1 ,so it wont fall when making turns(useful in off road terrains)
//4)your chasis will have to be large (i have used z = 4) if you make it 4 , too
[System.Serializable]
public class WaypointJeep : MonoBehaviour {
    /// <summary>
    /// When false, Update skips tilt and touch handling, and Reverse and Forwards leave engine
    /// power alone; Stop and Dead clear it, ResumeMovement sets it.
    /// </summary>
    public bool canSteer;
    /// <summary>
    /// Offset added to the car position when ApplySteering places its pivot; Forwards and
    /// ResumeMovement put it 3 ahead on z, Reverse 3 behind.
    /// </summary>
    public Vector3 rotAroundPoint;
    /// <summary>
    /// Set in FixedUpdate when none of the first four wheel colliders is grounded; Update then
    /// takes its airborne branch.
    /// </summary>
    public bool inAir;
    /// <summary>
    /// Smoothed ratio of the waypoint's sideways offset to its distance, so it stays between -1 and
    /// 1; feeds wpSteer and the yaw of the wheel graphics.
    /// </summary>
    public float preWpSteering;
    /// <summary>
    /// The steering value ApplySteering uses: 0.7 of preWpSteering in automatic mode, otherwise
    /// AcceleromX clamped to ±0.4.
    /// </summary>
    public float wpSteer;
    /// <summary>
    /// Overwritten by SetupWheel with half the renderer height of each wheel, so it keeps the last
    /// wheel's value.
    /// </summary>
    public float wheelRadius;
    public float suspensionRange;
    public float suspensionDamper;
    public float suspensionSpringFront;
    public float suspensionSpringRear;
    /// <summary>
    /// Per-axis scale on the local quadratic drag; lowering x below its Start value turns on the
    /// drift handling in UpdateDrag and ApplySteering.
    /// </summary>
    public Vector3 dragMultiplier;
    /// <summary>
    /// Only its sign is used by ApplyThrottle; Mathf.Sign(0) is 1, so the default of zero counts as
    /// forward.
    /// </summary>
    public float throttle;
    public Transform centerOfMass;
    public Transform[] frontWheels;
    public Transform[] rearWheels;
    /// <summary>
    /// Front wheels come first, then rear, and the grounded check reads indices 0 to 3, so at least
    /// four wheels are needed.
    /// </summary>
    private Wheel[] wheels;
    /// <summary>
    /// One shared curve; UpdateFriction edits it each physics step and assigns it to every
    /// collider, and as a struct each assignment is a copy.
    /// </summary>
    private WheelFrictionCurve wfc;
    public float topSpeed;
    public int maximumTurn;
    public int minimumTurn;
    /// <summary>
    /// Force per unit mass in ApplyThrottle, overwritten by the tilt bands, the waypoint bands,
    /// Reverse, Forwards, Stop, Dead and the end of navigation; negative values push backwards.
    /// </summary>
    public float currentEnginePower;
    public float enginePower;
    /// <summary>
    /// Multiplies squared speed into a force along transform.up; the default of -5 makes it push
    /// down harder as speed grows.
    /// </summary>
    public float liftCofe;
    /// <summary>
    /// Copied from dragMultiplier.x in Start, so drift handling stays off until dragMultiplier.x is
    /// later lowered below it.
    /// </summary>
    private float initialDragMultiplierX;
    public float AcceleromX;
    public float MaxRot;
    public AudioSource audYo;
    public bool isReverse;
    public int CurrentWP;
    public Transform wpContainer;
    /// <summary>
    /// GetComponentsInChildren also returns the container's own transform, so element 0 is the
    /// container itself.
    /// </summary>
    public Transform[] wpoints;
    /// <summary>
    /// Navigation stops once CurrentWP reaches this count even if more waypoints exist.
    /// </summary>
    public float NumberofWaypoints;
    /// <summary>
    /// Rate at which preWpSteering follows the waypoint bearing; higher values snap to each new
    /// waypoint faster.
    /// </summary>
    public float LaneWPtrackSpeed;
    public bool isAutomatic;

    /// <summary>
    /// These are defaults only; serialized inspector values on the component replace them.
    /// </summary>
    public WaypointJeep() {
        wheelRadius = 0.4f;
        suspensionRange = 0.1f;
        suspensionDamper = 50;
        suspensionSpringFront = 18500;
        suspensionSpringRear = 9000;
        dragMultiplier = new Vector3(2, 5, 1);
        topSpeed = 100;
        maximumTurn = 15;
        minimumTurn = 10;
        currentEnginePower = 4000.0f;
        enginePower = 15000;
        liftCofe = - 5;
        initialDragMultiplierX = 10.0f;
        MaxRot = 45;
        NumberofWaypoints = 10;
        LaneWPtrackSpeed = 4;
    }

    /// <summary>
    /// SetupWheelColliders needs the wheels array already sized, and its friction curve is built
    /// there before any FixedUpdate reads wfc.
    /// </summary>
    public virtual void Start() {
        SetupWheelColliders();
        SetupCenterOfMass();
        initialDragMultiplierX = dragMultiplier.x;
        GetWaypoints();
    }

    public virtual void Update() {
        Vector3 relativeVelocity = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
        Vector3 accelerometer = Input.acceleration;
        // Example: at 10 units per second sqrMagnitude is 100, so with liftCofe -5 this is -500, a
        // push of 500 against transform.up.
        float gravityNegate = liftCofe * GetComponent<Rigidbody>().velocity.sqrMagnitude;
        if(inAir == false) {
            // On the ground the full force applies; in the air only 3% of it does.
            GetComponent<Rigidbody>().AddForceAtPosition(gravityNegate * transform.up, transform.position);
            // This reads the raw quaternion x component, not an angle; below -0.1 it is eased
            // toward 0 at rate 5 per second.
            if(transform.localRotation.x < - 0.1f) {
                float newX = Mathf.Lerp(transform.localRotation.x, 0, Time.deltaTime * 5);
                Quaternion newRot = transform.localRotation;
                newRot.x = newX;
                transform.localRotation = newRot;
            }
        }
        else {
            // In the air the quaternion x component is eased toward 0.5 at a slower rate of 0.7
            // per second.
            float newX = Mathf.Lerp(transform.localRotation.x, 0.5f, Time.deltaTime * 0.7f);
            Quaternion newRot = transform.localRotation;
            newRot.x = newX;
            transform.localRotation = newRot;
            GetComponent<Rigidbody>().AddForceAtPosition(0.03f * gravityNegate * transform.up, transform.position);
            // Mathf.Exp(2) is about 7.39, so the factor is about 0.37 times deltaTime; at 60
            // frames per second that is about 0.006 per frame, pulling vertical velocity toward
            // -300.
            float newVel = Mathf.Lerp(GetComponent<Rigidbody>().velocity.y, - 300, 0.05f * Time.deltaTime * Mathf.Exp(2));
            Vector3 myNewVel = GetComponent<Rigidbody>().velocity;
            myNewVel.y = newVel;
            GetComponent<Rigidbody>().velocity = myNewVel;
            // All three angular velocity components are zeroed in turn, so in the air the body
            // keeps no spin from the previous frame.
            Vector3 Yvel = GetComponent<Rigidbody>().angularVelocity;
            Yvel.y = 0;
            GetComponent<Rigidbody>().angularVelocity = Yvel;
            Vector3 Zvel = GetComponent<Rigidbody>().angularVelocity;
            Zvel.z = 0;
            GetComponent<Rigidbody>().angularVelocity = Zvel;
            Vector3 Xvel = GetComponent<Rigidbody>().angularVelocity;
            Xvel.x = 0;
            GetComponent<Rigidbody>().angularVelocity = Xvel;
        }
        if(inAir == false) {
            if(canSteer) {
                accelerometer.x = Mathf.Clamp(accelerometer.x, - MaxRot, MaxRot);
                // Tilt size picks a power band: below 0.1 power is left as it was, 0.1 to 0.3
                // gives 4500, up to 0.38 gives 3900, beyond that 1700, so harder tilt means less
                // power; reverse uses the negative values. Example: tilt 0.35 forward gives
                // AcceleromX 0.245 and power 3900.
                if(Mathf.Abs(accelerometer.x) < 0.1f) {
                    AcceleromX = accelerometer.x * 0.7f;
                }
                else if(Mathf.Abs(accelerometer.x) < 0.3f) {
                    AcceleromX = accelerometer.x * 0.7f;
                    if(!isReverse)
                        currentEnginePower = 4500;
                    else
                        currentEnginePower = - 4000;
                }
                else if(Mathf.Abs(accelerometer.x) < 0.38f) {
                    AcceleromX = accelerometer.x * 0.7f;
                    if(!isReverse)
                        currentEnginePower = 3900;
                    else
                        currentEnginePower = - 3200;
                }
                else {
                    AcceleromX = accelerometer.x * 0.7f;
                    if(!isReverse)
                        currentEnginePower = 1700;
                    else
                        currentEnginePower = - 1000;
                }
                // Front wheel graphics ease their raw quaternion y toward 0.53 times preWpSteering
                // at rate 7, rear ones toward 0.3 times at rate 4; both arrays need at least two
                // entries. Front wheels sit under their steer columns, so this rotation is
                // relative to the column.
                float newY = Mathf.Lerp(frontWheels[0].transform.localRotation.y, 0.53f * preWpSteering, Time.deltaTime * 7);
                Quaternion newRot = frontWheels[0].transform.localRotation;
                newRot.y = newY;
                frontWheels[0].transform.localRotation = newRot; 
                float newY2 = Mathf.Lerp(frontWheels[1].transform.localRotation.y, 0.53f * preWpSteering, Time.deltaTime * 7);
                Quaternion newRot2 = frontWheels[1].transform.localRotation;
                newRot2.y = newY2;
                frontWheels[1].transform.localRotation = newRot2; 
                float newY3 = Mathf.Lerp(rearWheels[0].transform.localRotation.y, 0.3f * preWpSteering, Time.deltaTime * 4);
                Quaternion newRot3 = rearWheels[0].transform.localRotation;
                newRot3.y = newY3;
                rearWheels[0].transform.localRotation = newRot3; 
                float newY4 = Mathf.Lerp(rearWheels[1].transform.localRotation.y, 0.3f * preWpSteering, Time.deltaTime * 4);
                Quaternion newRot4 = rearWheels[1].transform.localRotation;
                newRot4.y = newY4;
                rearWheels[1].transform.localRotation = newRot4;
                int i = 0;
                // A touch that begins switches to reverse and one that ends switches back, so
                // holding a finger down reverses; touches in one frame are handled in array order.
                Touch[] touches = Input.touches;
                while(i < touches.Length) {
                    if(touches[i].phase == TouchPhase.Began) {
                        Reverse();
                    }
 
                    if(touches[i].phase == TouchPhase.Ended) {
                        Forwards();
                    }
                    i++;
                }
            }
        }
        else {
            // In the air tilt steering is zeroed and pitch spin is removed each frame.
            AcceleromX = 0;
            Vector3 Xvel = GetComponent<Rigidbody>().angularVelocity;
            Xvel.x = 0;
            GetComponent<Rigidbody>().angularVelocity = Xvel;
        }
        SoundEngine();
    }

    /// <summary>
    /// Local velocity is computed once and shared by friction, drag, throttle and steering, in that
    /// order.
    /// </summary>
    public virtual void FixedUpdate() {
        Vector3 relativeVelocity = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
        UpdateFriction(relativeVelocity);
        UpdateDrag(relativeVelocity);
        ApplyThrottle(relativeVelocity);
        ApplySteering(relativeVelocity);
        // Only when all four of the first wheel colliders lose ground contact does the car count
        // as airborne.
        if(wheels[0].collider.isGrounded == false && wheels[1].collider.isGrounded == false && wheels[2].collider.isGrounded == false && wheels[3].collider.isGrounded == false )
            inAir = true;
        else if(isReverse == false) {
            inAir = false;
            if(canSteer) {
            }
        }
        else
            inAir = false;
        // NavigateTowardsWaypoint can turn automatic mode off after the last waypoint; the check
        // right after returns so the power bands below do not overwrite the 350 it just set.
        if(isAutomatic) {
            NavigateTowardsWaypoint();
            if(!isAutomatic)
                return;
            // The same power bands as tilt steering, applied to preWpSteering. Example:
            // preWpSteering 0.2 gives wpSteer 0.14 and, going forward, power 4500.
            if(Mathf.Abs(preWpSteering) < 0.1f) {
                wpSteer = preWpSteering * 0.7f;
            }
            else if(Mathf.Abs(preWpSteering) < 0.3f) {
                wpSteer = preWpSteering * 0.7f;
                if(isReverse == false)
                    currentEnginePower = 4500;
                else
                    currentEnginePower = - 4000;
            }
            else if(Mathf.Abs(preWpSteering) < 0.38f) {
                wpSteer = preWpSteering * 0.7f;
                if(isReverse == false)
                    currentEnginePower = 3900;
                else
                    currentEnginePower = - 3200;
            }
            else {
                wpSteer = preWpSteering * 0.7f;
                if(isReverse == false)
                    currentEnginePower = 1700;
                else
                    currentEnginePower = - 1000;
            }
        }
        else
            {
            // Manual mode takes tilt steering directly. Example: tilt 0.7 gives AcceleromX 0.49,
            // clamped here to 0.4.
            wpSteer = AcceleromX;
            wpSteer = Mathf.Clamp(wpSteer, - 0.4f, 0.4f);
        }
    }

    /// <summary>
    /// Without a container, wpoints keeps whatever array was assigned in the inspector.
    /// </summary>
    public virtual void GetWaypoints() {
        if(wpContainer != null)
            wpoints = wpContainer.GetComponentsInChildren<Transform>();
    }

    /// <summary>
    /// Fills wheels front first, then rear; wheels must hold at least front plus rear entries.
    /// </summary>
    public virtual void SetupWheelColliders() {
        SetupWheelFrictionCurve();
        int wheelNum = 0;
        int frontCount = frontWheels.Length;
        for(int t = 0; t < frontCount; t++) {
            var frontWheel = frontWheels[t];
            wheels[wheelNum] = SetupWheel(frontWheel, true);
            wheelNum++;
        }
        for(int d = 0; d < rearWheels.Length; d++) {
            var rearWheel = rearWheels[d];
            wheels[wheelNum] = SetupWheel(rearWheel, false);
            wheelNum++;
        }
    }

    /// <summary>
    /// extremumValue and asymptoteValue here only apply until the first UpdateFriction, which
    /// recomputes them from sideways speed.
    /// </summary>
    public virtual void SetupWheelFrictionCurve() {
        wfc = new WheelFrictionCurve();
        wfc.extremumSlip = 0.05f;
        wfc.extremumValue = 500;
        wfc.asymptoteSlip = 0.1f;
        wfc.asymptoteValue = 250;
        wfc.stiffness = 1;
    }

    /// <summary>
    /// Makes a child collider object at the wheel's pose, gives it the front or rear spring, and
    /// sizes its radius from the wheel graphic's Renderer bounds, which must exist. Front wheels
    /// get a new steer column parent so their graphic can be yawed separately.
    /// </summary>
    public virtual Wheel SetupWheel(Transform wheelTransform, bool isFrontWheel) {
        GameObject cgo = new GameObject(wheelTransform.name + " Collider");
        cgo.transform.position = wheelTransform.position;
        cgo.transform.parent = transform;
        cgo.transform.rotation = wheelTransform.rotation;
        WheelCollider collider;
        collider = cgo.AddComponent(typeof(WheelCollider)) as WheelCollider;
        collider.suspensionDistance = suspensionRange;
        // JointSpring is a struct, so it is read, edited and assigned back; editing
        // collider.suspensionSpring in place would not stick.
        JointSpring spring = collider.suspensionSpring;
        if(isFrontWheel)
            spring.spring = suspensionSpringFront;
        else
            spring.spring = suspensionSpringRear;
        spring.damper = suspensionDamper;
        collider.suspensionSpring = spring;
        Wheel wheelMain = new Wheel();
        wheelMain.collider = collider;
        collider.sidewaysFriction = wfc;
        wheelMain.wheelGraphic = wheelTransform;
        wheelMain.tireGraphic = wheelTransform;
        wheelRadius = wheelMain.wheelGraphic.GetComponent<Renderer>().bounds.size.y / 2;
        wheelMain.collider.radius = wheelRadius;
        if(isFrontWheel) {
            wheelMain.steerWheel = true;
            // The wheel graphic is reparented under a new object at its own pose, so later changes
            // to its localRotation are relative to this column.
            cgo = new GameObject(wheelTransform.name + " Steer Column");
            cgo.transform.position = wheelTransform.position;
            cgo.transform.rotation = wheelTransform.rotation;
            cgo.transform.parent = transform;
            wheelTransform.parent = cgo.transform;
        }
        else
            wheelMain.driveWheel = true;
        return wheelMain;
    }

    /// <summary>
    /// localPosition is relative to the marker's own parent, so it matches the rigidbody's local
    /// center only when that parent is this car.
    /// </summary>
    public virtual void SetupCenterOfMass() {
        if(centerOfMass != null)
            GetComponent<Rigidbody>().centerOfMass = centerOfMass.localPosition;
    }

    /// <summary>
    /// Drag is -v·|v| on each local axis, scaled by dragMultiplier and then by mass and deltaTime.
    /// Example: local velocity (2, 0, 10) with multiplier (2, 5, 1) gives (-8, 0, -100); outside
    /// drift the x part is scaled by 100 over about 10.2, but since |2| is under 5 it is replaced
    /// by -4.
    /// </summary>
    public virtual void UpdateDrag(Vector3 relativeVelocity) {
        Vector3 localDrag = new Vector3(

            relativeVelocity.x * -  Mathf.Abs(relativeVelocity.x), 
            relativeVelocity.y * -  Mathf.Abs(relativeVelocity.y), 
            relativeVelocity.z * -  Mathf.Abs(relativeVelocity.z)

        );
        Vector3 totalDrag = Vector3.Scale(dragMultiplier , localDrag);
        // Drift mode: sideways drag is divided by the speed fraction, forward drag grows up to
        // double when moving along the nose, and velocity times the speed fraction, capped at 1,
        // is added.
        if(initialDragMultiplierX > dragMultiplier.x) {
            totalDrag.x = totalDrag.x / (relativeVelocity.magnitude / topSpeed);
            totalDrag.z = totalDrag.z * (1 + Mathf.Abs(Vector3.Dot(GetComponent<Rigidbody>().velocity.normalized , transform.forward)));
            totalDrag +=  GetComponent<Rigidbody>().velocity * Mathf.Clamp01(GetComponent<Rigidbody>().velocity.magnitude / topSpeed);
        }
        else
            totalDrag.x = totalDrag.x * (topSpeed / relativeVelocity.magnitude);
        // Below 5 units per second sideways, drag turns linear; at rest this also replaces the x
        // value that dividing by a zero speed would give.
        if(Mathf.Abs(relativeVelocity.x) < 5)
            totalDrag.x = - relativeVelocity.x * dragMultiplier.x;
        GetComponent<Rigidbody>().AddForce(transform.TransformDirection(totalDrag) * GetComponent<Rigidbody>().mass * Time.deltaTime);
    }

    /// <summary>
    /// Grip falls with squared sideways speed. Example: sideways speed 10 gives sqrVel 100,
    /// extremum 200 and asymptote 100; both reach zero from about 17.3 units per second, and
    /// forward friction gets the same curve.
    /// </summary>
    public virtual void UpdateFriction(Vector3 relativeVelocity) {
        float sqrVel = relativeVelocity.x * relativeVelocity.x;
        wfc.extremumValue = Mathf.Clamp(300 - sqrVel , 0, 300);
        wfc.asymptoteValue = Mathf.Clamp(150 - sqrVel / 2 , 0, 150);
        Wheel wheel;
        int i = 0;
        int count;
        for(count = wheels.Length; i < count; i++) {
            wheel = wheels[i];
            wheel.collider.sidewaysFriction = wfc;
            wheel.collider.forwardFriction = wfc;
        }
    }

    /// <summary>
    /// Both branches use the same formula, so the push is always sign(throttle) ×
    /// currentEnginePower × mass × deltaTime along forward. Example: mass 1000, power 4500 and a
    /// 0.02 step give 90000.
    /// </summary>
    public virtual void ApplyThrottle(Vector3 relativeVelocity) {
        float engineTorque = 0;
        float brakeTorque = 0;
        if(HaveTheSameSign(relativeVelocity.z, throttle))
            engineTorque = Mathf.Sign(throttle) * currentEnginePower * GetComponent<Rigidbody>().mass;
        else
            brakeTorque = Mathf.Sign(throttle) * currentEnginePower * GetComponent<Rigidbody>().mass;
        GetComponent<Rigidbody>().AddForce(transform.forward * Time.deltaTime * (engineTorque + brakeTorque)); 
    }

    /// <summary>
    /// Yaws the car around a pivot to its side, sized by a turn radius and limited by speed.
    /// Example: wpSteer 0.4 gives radius 3 / sin 84°, about 3.02; at 20 forward and speed 20,
    /// maxTurn is 13, the rate clamps to 1.3, and a 0.02 step turns about 2.98 degrees.
    /// </summary>
    public virtual void ApplySteering(Vector3 relativeVelocity) {
        float steering = 1000 * wpSteer;
        steering = Mathf.Clamp(steering, - 0.5f, 0.5f);
        float turnRadius = 3 / Mathf.Sin((90 - wpSteer * 15) * Mathf.Deg2Rad);
        float maxTurn = EvaluateSpeedToTurn(GetComponent<Rigidbody>().velocity.magnitude);
        float angularVelocity = Mathf.Clamp(relativeVelocity.z / turnRadius,  - maxTurn / 10, maxTurn / 10);
        transform.RotateAround(transform.position + rotAroundPoint + transform.right * turnRadius * wpSteer, transform.up, angularVelocity * Mathf.Rad2Deg * Time.deltaTime * wpSteer * 5);
        Vector3 pivot = transform.position + rotAroundPoint + transform.right * turnRadius * wpSteer;
        Vector3 pivotTop = pivot + Vector3.up * 5;
        // Drift mode adds a yaw of speed × (1 - speed / topSpeed) × sign × 2 degrees per second,
        // around a point built from the two front wheels' local positions; at speed 30 of 100 that
        // is 42. The raw yaw rate used as sign can exceed 1 and speed this up.
        if(initialDragMultiplierX > dragMultiplier.x) {
            float sign = Mathf.Sign(wpSteer);
            // With no steering input the drift direction is random at low spin either way, or
            // follows the current yaw rate.
            if(wpSteer == 0)
            {
                if(Mathf.Abs(GetComponent<Rigidbody>().angularVelocity.y) < 1)
                    sign = Random.Range(- 1.0f, 1.0f);
                else
                    sign = GetComponent<Rigidbody>().angularVelocity.y;
            }
            transform.RotateAround(transform.TransformPoint((frontWheels[0].localPosition + frontWheels[1].localPosition) * 0.5f),transform.up, GetComponent<Rigidbody>().velocity.magnitude * Mathf.Clamp01(1 - GetComponent<Rigidbody>().velocity.magnitude / topSpeed) * sign * Time.deltaTime * 2);
        }
    }

    /// <summary>
    /// The waypoint is flattened to the car's height, so only horizontal offset steers. Example: 10
    /// to the right and 40 ahead gives a ratio of about 0.24; within 30 units CurrentWP moves on by
    /// one. wpoints must be non-empty and CurrentWP in range on entry.
    /// </summary>
    public virtual void NavigateTowardsWaypoint() {
        Vector3 relativeWp = transform.InverseTransformPoint(new Vector3(wpoints[CurrentWP].position.x, transform.position.y , wpoints[CurrentWP].position.z));
        preWpSteering = Mathf.Lerp(preWpSteering, relativeWp.x / relativeWp.magnitude, Time.deltaTime * LaneWPtrackSpeed);
        if(relativeWp.magnitude < 30)
            CurrentWP++;
        // Past NumberofWaypoints, or past the last waypoint there is, the car leaves automatic
        // mode at low power.
        if(CurrentWP >= NumberofWaypoints || CurrentWP >= wpoints.Length) {
            isAutomatic = false;
            currentEnginePower = 350;
        }
    }

    /// <summary>
    /// Mathf.Sign returns 1 for zero, so zero and any positive value count as the same sign.
    /// </summary>
    public virtual bool HaveTheSameSign(float first, float second) {
        return Mathf.Sign(first) != Mathf.Sign(second) ? false : true;
    }

    /// <summary>
    /// Allowed turn falls linearly from maximumTurn at rest to minimumTurn at half topSpeed and
    /// stays there. Example: speed 25 with topSpeed 100 gives 10 + 0.5 × 5 = 12.5.
    /// </summary>
    public virtual float EvaluateSpeedToTurn(float speed) {
        if(speed > topSpeed / 2)
            return minimumTurn;
        float speedRatio = 1 - (speed / (topSpeed / 2));
        return minimumTurn + speedRatio * (maximumTurn - minimumTurn);
    }

    public virtual void SoundEngine() {
        // Pitch is 1 at rest and rises with speed, rounded to two decimals.
        float pitch = GetComponent<Rigidbody>().velocity.magnitude / topSpeed + 1;
        // Example: speed 50 with topSpeed 100 gives pitch 1.5; audYo must be assigned.
        pitch = Mathf.Round(pitch * 100) / 100;
        audYo.pitch = pitch;
    }

    public virtual void Reverse() {
        isReverse = true;
        rotAroundPoint = new Vector3(0, 0, - 3);
        if(canSteer)
            currentEnginePower = - 4000;
    }

    public virtual void Forwards() {
        isReverse = false;
        rotAroundPoint = new Vector3(0, 0, 3);
        if(canSteer)
            currentEnginePower = enginePower;
    }

    public virtual void ResumeMovement() {
        canSteer = true;
        currentEnginePower = enginePower;
        rotAroundPoint = new Vector3(0, 0, 3);
    }

    public virtual void Stop() {
        currentEnginePower = 0;
        canSteer = false;
    }

    /// <summary>
    /// Same effect as Stop.
    /// </summary>
    public virtual void Dead() {
        canSteer = false;
        currentEnginePower = 0;
    }

    public virtual void Main() {
        // Sized from the wheel transform arrays; SetupWheelColliders writes into it.
        wheels = new Wheel[frontWheels.Length + rearWheels.Length];
    }
}
