/*
 * Holds shared touch-marker assets in a static instance set in Awake, which the trackers read.
 * ExplodeAnim is called once per tracker update to grow the marker's child quad and then fade it.
 */
using UnityEngine;

[System.Serializable]
public class Prefabs : MonoBehaviour {
    [System.NonSerialized]
    public static Prefabs instance;
    public Transform QuadTouch;
    public Material BrakeTouch;
    public Material SteerTouch;
    public Material ActualSteer;
    
	public virtual void Awake () {
        instance = this;
    }

	public virtual void ExplodeAnim (Transform Quader) {
		// Index 0 of GetComponentsInChildren is the marker's own transform, so index 1 is its
		// first child.
		Transform Quad = Quader.GetComponentsInChildren<Transform>()[1];
	   	// Below x scale 4.3, all axes grow by 0.1 per call. After that, alpha drops by 0.02 per
	   	// call, so an opaque quad reaches 0 after 50 more calls.
	   	if (Quad.localScale.x<4.3f) {
			Quad.localScale = Quad.localScale + Vector3.one*.1f;
		} else {
			float alpha = Quad.GetComponent<Renderer>().material.color.a-0.02f;
			Color color = Quad.GetComponent<Renderer>().material.color;
			color.a = alpha;
		    Quad.GetComponent<Renderer>().material.color = color;
	   	}
	}

	public virtual void Main () {
	}

}
