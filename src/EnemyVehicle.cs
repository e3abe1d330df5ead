/*
 * Drives a computer-controlled car built on a Rigidbody and WheelColliders. Main sizes the wheels
 * array, and Start fills it with colliders made for the front and rear wheel transforms, sets the
 * centre of mass, finds the objects tagged T1, T2 and Player, and picks T1 or T2 as the target.
 * Each physics step applies friction, drag, throttle and steering from the body-space velocity,
 * sets inAir when the first four wheels are off the ground, and in automatic mode turns the
 * bearing to mytarget into preWpSteering and wpSteer. Each frame adds speed-based downforce,
 * handles airborne pitch and fall, turns the wheel graphics and sets engine pitch. Reverse,
 * ResumeMovement, Stop, Dead and ChasePlayer switch engine power, canSteer and the steering pivot.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyVehicle : MonoBehaviour
{
    public bool canSteer;

    /// <summary>
    /// Offset, added without rotation to the world position, that places the steering pivot;
    /// Reverse sets (0, 0, -3) and ResumeMovement (0, 0, 3).
    /// </summary>
    public Vector3 rotAroundPoint;

    public bool inAir;

    /// <summary>
    /// Smoothed lateral bearing to mytarget, the target's local x divided by its distance, so it
    /// stays within -1 to 1; it also sets how far the wheel graphics turn.
    /// </summary>
    public float preWpSteering;

    /// <summary>
    /// Steering value read by ApplySteering; in automatic mode FixedUpdate sets it from
    /// preWpSteering.
    /// </summary>
    public float wpSteer;

    public float wheelRadius;

    public float suspensionRange;

    public float suspensionDamper;

    public float suspensionSpringFront;

    public float suspensionSpringRear;

    /// <summary>
    /// Per-axis scale of the quadratic drag in body space; lowering x below its value at Start
    /// switches UpdateDrag and ApplySteering into drift handling.
    /// </summary>
    public Vector3 dragMultiplier;

    /// <summary>
    /// Only its sign is read, by ApplyThrottle, and zero counts as positive.
    /// </summary>
    public float throttle;

    public Transform centerOfMass;

    public Transform[] frontWheels;

    public Transform[] rearWheels;

    private Wheel[] wheels;

    private WheelFrictionCurve wfc;

    public float topSpeed;

    public int maximumTurn;

    public int minimumTurn;

    /// <summary>
    /// Power ApplyThrottle uses; ChasePlayer and ResumeMovement restore it to enginePower, Stop and
    /// Dead set it to 0.
    /// </summary>
    public float currentEnginePower;

    public float enginePower;

    /// <summary>
    /// Negative, so the downforce in Update pulls along the body's down direction.
    /// </summary>
    public float liftCofe;

    /// <summary>
    /// Holds dragMultiplier.x as it was at Start, the baseline for the drift test.
    /// </summary>
    private float initialDragMultiplierX;

    public float AcceleromX;

    public float MaxRot;

    public AudioSource audYo;

    public bool isReverse;

    /// <summary>
    /// Rate of the lerp that moves preWpSteering toward the current bearing.
    /// </summary>
    public float LaneWPtrackSpeed;

    public Transform mytarget;

    public Transform target1;

    public Transform target2;

    public Transform Player;

    public bool isAutomatic;

    /// <summary>
    /// When set, NavigateTowardsWaypoint switches the target to Player once the current target is
    /// within 10 units, and otherwise back to T1.
    /// </summary>
    public bool isMelee;

    /// <summary>
    /// Defaults set at construction; values serialized from the Inspector replace them.
    /// </summary>
    public EnemyVehicle()
    {
        wheelRadius = 0.4f;
        suspensionRange = 0.1f;
        suspensionDamper = 50;
        suspensionSpringFront = 18500;
        suspensionSpringRear = 9000;
        dragMultiplier = new Vector3(2, 5, 1);
        topSpeed = 100;
        maximumTurn = 15;
        minimumTurn = 10;
        currentEnginePower = 4000f;
        enginePower = 15000;
        liftCofe = -5;
        initialDragMultiplierX = 10f;
        MaxRot = 45;
        LaneWPtrackSpeed = 4;
    }

    public virtual void Start()
    {
        SetupWheelColliders();
        SetupCenterOfMass();
        // Captured after the Inspector values are in place, so drift mode starts only when
        // something lowers dragMultiplier.x later.
        initialDragMultiplierX = dragMultiplier.x;
        // Each tag must be on some object in the scene, since the transform is read from the found
        // object without a check.
        target1 = GameObject.FindGameObjectWithTag("T1").transform;
        target2 = GameObject.FindGameObjectWithTag("T2").transform;
        Player = GameObject.FindGameObjectWithTag("Player").transform;
        ChooseTarg();
    }

    public virtual void ChooseTarg()
    {
        // Even split between the two tagged targets.
        if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
        {
            mytarget = target1;
        }
        else
        {
            mytarget = target2;
        }
    }

    public virtual void ChasePlayer()
    {
        // Turns on waypoint steering in FixedUpdate and restores full engine power.
        isAutomatic = true;
        currentEnginePower = enginePower;
    }

    public virtual void Update()
    {
        Vector3 relativeVelocity;
        float downforce;
        relativeVelocity = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
        // Grows with speed squared: at 10 units per second and liftCofe -5 it is -500, pushing
        // down along the body's up axis; it is not scaled by the frame time.
        downforce = liftCofe * GetComponent<Rigidbody>().velocity.sqrMagnitude;
        if (inAir == false)
        {
            GetComponent<Rigidbody>().AddForceAtPosition(downforce * transform.up, transform.position);
            // localRotation.x is the raw quaternion component, not an angle; when it falls below
            // -0.1 on the ground it is eased back toward 0 at rate 5 per second.
            if (transform.localRotation.x < -0.1f)
            {
                float rot = Mathf.Lerp(transform.localRotation.x, 0, Time.deltaTime * 5);
                Quaternion rotHolder = transform.localRotation;
                rotHolder.x = rot;
                transform.localRotation = rotHolder;
            }
        }
        else
        {
            // In the air the x component eases toward 0.5 to tip the body, only 3% of the
            // downforce is applied, vertical velocity is pulled toward -300 at about 0.37 times
            // the frame time (0.05 × e²), and all angular velocity is cleared.
            float rot = Mathf.Lerp(transform.localRotation.x, 0.5f, Time.deltaTime * 0.7f);
            Quaternion rotHolder = transform.localRotation;
            rotHolder.x = rot;
            transform.localRotation = rotHolder;
            GetComponent<Rigidbody>().AddForceAtPosition(0.03f * downforce * transform.up, transform.position);
            float yVel = Mathf.Lerp(GetComponent<Rigidbody>().velocity.y, -300, 0.05f * Time.deltaTime * Mathf.Exp(2));
            Vector3 velHolder = GetComponent<Rigidbody>().velocity;
            velHolder.y = yVel;
            GetComponent<Rigidbody>().velocity = velHolder;
            Vector3 angHolder = GetComponent<Rigidbody>().angularVelocity;
            angHolder.y = 0;
            GetComponent<Rigidbody>().angularVelocity = angHolder;
            Vector3 angHolder2 = GetComponent<Rigidbody>().angularVelocity;
            angHolder2.z = 0;
            GetComponent<Rigidbody>().angularVelocity = angHolder2;
            Vector3 angHolder3 = GetComponent<Rigidbody>().angularVelocity;
            angHolder3.x = 0;
            GetComponent<Rigidbody>().angularVelocity = angHolder3;
        }
        if (inAir == false)
        {
            // Front wheel graphics ease their quaternion y toward 0.53 × preWpSteering at rate 7,
            // rear ones toward 0.3 × preWpSteering at rate 4; this needs at least two front and
            // two rear wheel transforms.
            float rotY1 = Mathf.Lerp(frontWheels[0].transform.localRotation.y, 0.53f * preWpSteering, Time.deltaTime * 7);
            Quaternion rotY1H = frontWheels[0].transform.localRotation;
            rotY1H.y = rotY1;
            frontWheels[0].transform.localRotation = rotY1H;
            float rotY2 = Mathf.Lerp(frontWheels[1].transform.localRotation.y, 0.53f * preWpSteering, Time.deltaTime * 7);
            Quaternion rotY2H = frontWheels[1].transform.localRotation;
            rotY2H.y = rotY2;
            frontWheels[1].transform.localRotation = rotY2H;
            float rotY3 = Mathf.Lerp(rearWheels[0].transform.localRotation.y, 0.3f * preWpSteering, Time.deltaTime * 4);
            Quaternion rotY3H = rearWheels[0].transform.localRotation;
            rotY3H.y = rotY3;
            rearWheels[0].transform.localRotation = rotY3H;
            float rotY4 = Mathf.Lerp(rearWheels[1].transform.localRotation.y, 0.3f * preWpSteering, Time.deltaTime * 4);
            Quaternion rotY4H = rearWheels[1].transform.localRotation;
            rotY4H.y = rotY4;
            rearWheels[1].transform.localRotation = rotY4H;
        }
        else
        {
            Vector3 angHolder = GetComponent<Rigidbody>().angularVelocity;
            angHolder.x = 0;
            GetComponent<Rigidbody>().angularVelocity = angHolder;
        }
        SoundEngine();
    }

    public virtual void FixedUpdate()
    {
        Vector3 relativeVelocity;
        relativeVelocity = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
        // Friction, drag, throttle and steering run first, so steering uses the wpSteer left by
        // the previous step; inAir and the new wpSteer are set after.
        UpdateFriction(relativeVelocity);
        UpdateDrag(relativeVelocity);
        ApplyThrottle(relativeVelocity);
        ApplySteering(relativeVelocity);
        // Reads wheels 0 to 3, so at least four wheels must exist; inAir is true only when none of
        // those four touches the ground.
        if (wheels[0].collider.isGrounded == false && wheels[1].collider.isGrounded == false && wheels[2].collider.isGrounded == false && wheels[3].collider.isGrounded == false)
        {
            inAir = true;
        }
        else if (isReverse == true)
        {
            inAir = false;
        }
        else
        {
            inAir = false;
        }
        if (isAutomatic)
        {
            NavigateTowardsWaypoint();
            // Every band scales by 0.7, so wpSteer is 70% of preWpSteering, e.g. 0.5 gives 0.35.
            if (Mathf.Abs(preWpSteering) < 0.1f)
            {
                wpSteer = preWpSteering * 0.7f;
            }
            else if (Mathf.Abs(preWpSteering) < 0.3f)
            {
                wpSteer = preWpSteering * 0.7f;
            }
            else if (Mathf.Abs(preWpSteering) < 0.38f)
            {
                wpSteer = preWpSteering * 0.7f;
            }
            else
            {
                wpSteer = preWpSteering * 0.7f;
            }
        }
    }

    public virtual void SetupWheelColliders()
    {
        // The friction curve is built first because SetupWheel assigns it to each collider.
        SetupWheelFrictionCurve();
        int i = 0;
        {
            // Front wheels fill wheels from index 0 and rears follow, so with two of each the
            // fronts are 0 and 1 and the rears 2 and 3; the array must already have room for both,
            // which Main provides.
            Transform[] fronts = frontWheels;
            int frontIndex = 0;
            for (frontIndex = 0; frontIndex < fronts.Length; frontIndex++)
            {
                Transform wT = fronts[frontIndex];
                wheels[i] = SetupWheel(wT, true);
                i++;
            }
        }
        {
            Transform[] rears = rearWheels;
            int rearIndex = 0;
            for (rearIndex = 0; rearIndex < rears.Length; rearIndex++)
            {
                Transform wT = rears[rearIndex];
                wheels[i] = SetupWheel(wT, false);
                i++;
            }
        }
    }

    public virtual void SetupWheelFrictionCurve()
    {
        // Starting curve; UpdateFriction overwrites extremumValue and asymptoteValue every physics
        // step.
        wfc = new WheelFrictionCurve();
        wfc.extremumSlip = 0.05f;
        wfc.extremumValue = 500;
        wfc.asymptoteSlip = 0.1f;
        wfc.asymptoteValue = 250;
        wfc.stiffness = 1;
    }

    public virtual Wheel SetupWheel(Transform wheelTransform, bool isFrontWheel)
    {
        // The collider goes on a new child of this body placed at the wheel's pose; the wheel
        // graphic itself gets no collider.
        GameObject colliderGo = new GameObject(wheelTransform.name + " Collider");
        colliderGo.transform.position = wheelTransform.position;
        colliderGo.transform.parent = transform;
        colliderGo.transform.rotation = wheelTransform.rotation;
        WheelCollider wheelCollider = colliderGo.AddComponent(typeof(WheelCollider)) as WheelCollider;
        wheelCollider.suspensionDistance = suspensionRange;
        // JointSpring is a struct, so the copy is edited and then assigned back.
        JointSpring spring = wheelCollider.suspensionSpring;
        if (isFrontWheel)
        {
            spring.spring = suspensionSpringFront;
        }
        else
        {
            spring.spring = suspensionSpringRear;
        }
        spring.damper = suspensionDamper;
        wheelCollider.suspensionSpring = spring;
        Wheel w = new Wheel();
        w.collider = wheelCollider;
        // WheelFrictionCurve is a struct, so each collider receives its own copy of wfc.
        wheelCollider.sidewaysFriction = wfc;
        w.wheelGraphic = wheelTransform;
        w.tireGraphic = wheelTransform;
        // Radius is half the height of the wheel's renderer bounds, e.g. 0.8 tall gives 0.4; each
        // wheel transform needs a Renderer, and the shared wheelRadius field ends with the last
        // wheel's value.
        wheelRadius = w.wheelGraphic.GetComponent<Renderer>().bounds.size.y / 2;
        w.collider.radius = wheelRadius;
        if (isFrontWheel)
        {
            w.steerWheel = true;
            // Front wheels are reparented under a new steer column object at the same pose.
            GameObject steerColumn = new GameObject(wheelTransform.name + " Steer Column");
            steerColumn.transform.position = wheelTransform.position;
            steerColumn.transform.rotation = wheelTransform.rotation;
            steerColumn.transform.parent = transform;
            wheelTransform.parent = steerColumn.transform;
        }
        else
        {
            w.driveWheel = true;
        }
        return w;
    }

    public virtual void SetupCenterOfMass()
    {
        if (centerOfMass != null)
        {
            // Rigidbody.centerOfMass is in the body's local space, so the marker's localPosition
            // is used; this matches only when the marker is a direct child.
            GetComponent<Rigidbody>().centerOfMass = centerOfMass.localPosition;
        }
    }

    public virtual void UpdateDrag(Vector3 relativeVelocity)
    {
        // Each axis gets -v·|v|, a drag that opposes motion and grows with the square of speed;
        // e.g. v.z = 10 gives -100 before scaling.
        Vector3 normalForce = new Vector3(-relativeVelocity.x * Mathf.Abs(relativeVelocity.x), -relativeVelocity.y * Mathf.Abs(relativeVelocity.y), -relativeVelocity.z * Mathf.Abs(relativeVelocity.z));
        Vector3 drag = Vector3.Scale(dragMultiplier, normalForce);
        // Drift mode: lateral drag is divided by speed over topSpeed, forward drag is multiplied
        // by 1 to 2 depending on how closely motion follows the nose, and a force along the
        // velocity scaled by speed over topSpeed, capped at 1, is added.
        if (initialDragMultiplierX > dragMultiplier.x)
        {
            drag.x /= relativeVelocity.magnitude / topSpeed;
            drag.z *= 1 + Mathf.Abs(Vector3.Dot(GetComponent<Rigidbody>().velocity.normalized, transform.forward));
            drag += GetComponent<Rigidbody>().velocity * Mathf.Clamp01(GetComponent<Rigidbody>().velocity.magnitude / topSpeed);
        }
        else
        {
            // Normal mode multiplies lateral drag by topSpeed over speed, e.g. speed 50 with
            // topSpeed 100 doubles it.
            drag.x *= topSpeed / relativeVelocity.magnitude;
        }
        // Below 5 units per second sideways the lateral term becomes linear, e.g. 2 sideways with
        // multiplier 2 gives -4.
        if (Mathf.Abs(relativeVelocity.x) < 5)
        {
            drag.x = -relativeVelocity.x * dragMultiplier.x;
        }
        // The body-space drag is turned into world space and scaled by mass and frame time.
        GetComponent<Rigidbody>().AddForce(transform.TransformDirection(drag) * GetComponent<Rigidbody>().mass * Time.deltaTime);
    }

    public virtual void UpdateFriction(Vector3 relativeVelocity)
    {
        // Grip falls with sideways speed squared: at 10 the extremum is 300 - 100 = 200 and the
        // asymptote 150 - 50 = 100; both reach 0 at about 17.3.
        float sqrVel = relativeVelocity.x * relativeVelocity.x;
        wfc.extremumValue = Mathf.Clamp(300 - sqrVel, 0, 300);
        wfc.asymptoteValue = Mathf.Clamp(150 - sqrVel / 2, 0, 150);
        {
            Wheel[] allWheels = wheels;
            int wheelIndex = 0;
            for (wheelIndex = 0; wheelIndex < allWheels.Length; wheelIndex++)
            {
                Wheel w = allWheels[wheelIndex];
                // The curve is reassigned each step because colliders hold copies; the same curve
                // serves forward and sideways friction.
                w.collider.sidewaysFriction = wfc;
                w.collider.forwardFriction = wfc;
            }
        }
    }

    public virtual void ApplyThrottle(Vector3 relativeVelocity)
    {
        float accelerationForce = 0;
        float decelerationForce = 0;
        // Both branches give sign(throttle) × currentEnginePower × mass; e.g. power 4000, mass
        // 1000 and a 0.02 step give 80,000 along the nose, and negative power drives backward.
        if (HaveTheSameSign(relativeVelocity.z, throttle))
        {
            accelerationForce = Mathf.Sign(throttle) * currentEnginePower * GetComponent<Rigidbody>().mass;
        }
        else
        {
            decelerationForce = Mathf.Sign(throttle) * currentEnginePower * GetComponent<Rigidbody>().mass;
        }
        GetComponent<Rigidbody>().AddForce(transform.forward * Time.deltaTime * (accelerationForce + decelerationForce));
    }

    public virtual void ApplySteering(Vector3 relativeVelocity)
    {
        float steerInput = 1000 * wpSteer;
        steerInput = Mathf.Clamp(steerInput, -0.5f, 0.5f);
        // Radius is 3 divided by the sine of (90 - 15 × wpSteer) degrees, e.g. 3 at wpSteer 0 and
        // about 3.11 at wpSteer 1.
        float turnRadius = 3f / Mathf.Sin((90 - wpSteer * 15) * Mathf.Deg2Rad);
        float maxSpeedTurnAngle = EvaluateSpeedToTurn(GetComponent<Rigidbody>().velocity.magnitude);
        // Forward speed over radius, capped at a tenth of the speed-based turn limit, e.g. ±1.5 at
        // rest with maximumTurn 15.
        float steerAngle = Mathf.Clamp(relativeVelocity.z / turnRadius, (-maxSpeedTurnAngle) / 10, maxSpeedTurnAngle / 10);
        // The body is rotated directly, not by torque, about a pivot offset sideways by radius ×
        // wpSteer; the angle also scales by wpSteer, so zero steering gives no turn.
        transform.RotateAround(transform.position + rotAroundPoint + transform.right * turnRadius * wpSteer, transform.up, steerAngle * Mathf.Rad2Deg * Time.deltaTime * wpSteer * 5);
        Vector3 pivot = transform.position + rotAroundPoint + transform.right * turnRadius * wpSteer;
        Vector3 pivotTop = pivot + (Vector3.up * 5);

        if (initialDragMultiplierX > dragMultiplier.x)
        {
            // Extra drift yaw about the midpoint of the first two front wheels; its direction
            // comes from wpSteer, or when that is 0 from the existing y spin, or a random value
            // when that spin is under 1.
            float driftSign = Mathf.Sign(wpSteer);
            if (wpSteer == 0)
            {
                if (Mathf.Abs(GetComponent<Rigidbody>().angularVelocity.y) < 1)
                {
                    driftSign = UnityEngine.Random.Range(-1f, 1f);
                }
                else
                {
                    driftSign = GetComponent<Rigidbody>().angularVelocity.y;
                }
            }
            // Yaw rate is speed × (1 - speed/topSpeed), so it peaks at half top speed and falls to
            // 0 at top speed and above.
            transform.RotateAround(transform.TransformPoint((frontWheels[0].localPosition + frontWheels[1].localPosition) * 0.5f), transform.up, GetComponent<Rigidbody>().velocity.magnitude * Mathf.Clamp01(1 - GetComponent<Rigidbody>().velocity.magnitude / topSpeed) * driftSign * Time.deltaTime * 2);
        }
    }

    public virtual void NavigateTowardsWaypoint()
    {
        // Target in body space; x divided by distance is the sine of the bearing, e.g. 5 right and
        // 5 ahead gives about 0.71.
        Vector3 targetLocalPos = transform.InverseTransformPoint(new Vector3(mytarget.position.x, mytarget.position.y, mytarget.position.z));
        preWpSteering = Mathf.Lerp(preWpSteering, targetLocalPos.x / targetLocalPos.magnitude, Time.deltaTime * LaneWPtrackSpeed);
        if (isMelee)
        {
            // A squared distance of 100 is 10 units.
            if (Mathf.Abs(targetLocalPos.sqrMagnitude) <= 100)
            {
                mytarget = Player;
                return;
            }
            mytarget = target1;
        }
    }

    /// <summary>
    /// Mathf.Sign returns 1 for 0, so zero counts as positive.
    /// </summary>
    public virtual bool HaveTheSameSign(float first, float second)
    {
        return (Mathf.Sign(first) != Mathf.Sign(second) ? 0 : 1) != 0;
    }

    public virtual float EvaluateSpeedToTurn(float speed)
    {
        float steer;
        // Above half of topSpeed the limit is minimumTurn; below it rises linearly to maximumTurn
        // at rest, e.g. speed 25 with topSpeed 100 gives 10 + 0.5 × 5 = 12.5.
        if (speed > topSpeed / 2)
        {
            steer = minimumTurn;
        }
        else
        {
            float factor = 1 - (speed / (topSpeed / 2));
            steer = minimumTurn + (factor * (maximumTurn - minimumTurn));
        }
        return steer;
    }

    public virtual void SoundEngine()
    {
        // Pitch is 1 at rest and 2 at topSpeed in any direction, rounded to 0.01.
        float pitch = GetComponent<Rigidbody>().velocity.magnitude / topSpeed + 1;
        pitch = Mathf.Round(pitch * 100) / 100;
        audYo.pitch = pitch;
    }

    public virtual void Reverse()
    {
        // Moves the pivot behind the body; backward power is set only while canSteer is true.
        isReverse = true;
        rotAroundPoint = new Vector3(0, 0, -3);
        if (canSteer)
        {
            currentEnginePower = -4000;
        }
    }

    public virtual void ResumeMovement()
    {
        // Restores the forward pivot and full engine power and allows Reverse to set backward
        // power again.
        canSteer = true;
        currentEnginePower = enginePower;
        rotAroundPoint = new Vector3(0, 0, 3);
    }

    public virtual void Stop()
    {
        // Clearing canSteer also stops Reverse from setting backward power.
        currentEnginePower = 0;
        canSteer = false;
    }

    public virtual void Dead()
    {
        canSteer = false;
        currentEnginePower = 0;
    }

    public virtual void Main()
    {
        // Sizes the wheel array that SetupWheelColliders fills, so it must run before Start.
        wheels = new Wheel[frontWheels.Length + rearWheels.Length];
    }
}
