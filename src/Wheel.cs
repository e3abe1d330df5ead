using UnityEngine;


// collection of objects related to a wheel, including the collider and the various visible components, and information for skidmarks
[System.Serializable]
public class Wheel {
    public WheelCollider collider; // the wheel collider itself
    public Transform wheelGraphic; // the graphical component of the wheel
    /// <summary>
    /// Assumed to be a child of wheelGraphic, so it also inherits any steering movement applied
    /// there.
    /// </summary>
    public Transform tireGraphic; // the graphical component of the tire, assumed to be child of  wheel graphic

    public bool driveWheel; // whether or not a wheel snould rotate the tire graphic based on rpm
    public bool steerWheel; // whether or not a wheel should be positionally moved to simulate steer angle

    public Vector3 lastEmitPosition; // used for skidmark rendering to track last position of wheel
    public float lastEmitTime; // used for skidmark rendering to track last time of emission
    public Vector3 wheelVelo; // used for skidmark rendering to track wheel velocity
    public Vector3 groundSpeed; // used for skidmark rendering, measures velocity along contact point on ground
    
    
    public Wheel(){
		// lastEmitTime starts at the moment the wheel is created, so the first skidmark interval
		// is measured from creation.
		lastEmitPosition = Vector3.zero; // set static things in constructor because can't give defaults in class def
		lastEmitTime = Time.time; // these numbers not exposed in the interface
		wheelVelo = Vector3.zero;
        groundSpeed = Vector3.zero;


	}
}
