/*
 * Follows one finger, raycasting through the camera on the object tagged Lava to find what lies
 * under it. A newly reached Enemy sends TouchHit and HighDamage sends RestartTime. After each 0.2
 * s of touch time, the finger's movement since the last sample picks DragAlot or DragAlil. All
 * messages go to the main camera's object, which also gets EndHit when the finger lifts and the
 * marker is destroyed.
 */
using UnityEngine;

[System.Serializable]
public class PizzaTouch {
	public int fingerID;
	public Touch touch;
	public bool isDirty;
	public float totalTime;
	public Touch firstTouch;
	public bool wasLeftSteer = false;
	public bool wasRightSteer = false;
	public bool wasBrakes = false;
	private Transform QuadVis;
	public float bufferT;
	public Vector2 lastPos;
	private Camera rayCam;
	private Camera cameraObject;

	private GameObject PlayerJeep;
	private Vector2 ScreenSize;
	
	private GameObject GameManager;
	private GameObject first;
	
	public PizzaTouch (Touch firstTouch) {
		// rayCam is looked up before the Update call at the end of this constructor, because
		// Update raycasts through it.
		rayCam =GameObject.FindGameObjectWithTag("Lava").camera;
		fingerID = firstTouch.fingerId;
		this.firstTouch = firstTouch;
		Begin();
		lastPos = firstTouch.position;
		
		Update(firstTouch);
	}
	
	public virtual void Update (Touch touch) {
		
		this.touch = touch;
		
		isDirty = true;
		
		float checkTime;
		
		totalTime = totalTime + Time.deltaTime;
		// Begin sets this from Camera.main; if that was null, this tag lookup tries again.
		if (cameraObject ==null) cameraObject = GameObject.FindGameObjectWithTag("MainCamera").camera;
		Ray ray = cameraObject.ScreenPointToRay(touch.position);
		
		QuadVis.position = ray.GetPoint(25);
		
		if (rayCam==null) Debug.Log ("WHY?"); 
		Ray ray2 = rayCam.ScreenPointToRay(touch.position);
		RaycastHit hit2;
		// first is kept for this finger, so TouchHit is sent once for each Enemy the ray reaches.
		if (Physics.Raycast(ray2, out hit2, 1000)) {
			if (hit2.transform.tag == "Enemy") {
				if (first != hit2.transform.gameObject) {
					first = hit2.transform.gameObject;
					cameraObject.SendMessage("TouchHit");
				}
			}
			if (hit2.transform.tag == "HighDamage") {
				cameraObject.SendMessage("RestartTime");
			}
		}
			
			// bufferT holds the totalTime of the last sample, so checkTime is the time since then.
			// For example, totalTime 0.5 and bufferT 0.25 give 0.25, which takes a sample.
			checkTime=totalTime-bufferT;
		if (checkTime>0.2f) {
			// Movement is in screen pixels since the last sample: above 0.7 sends DragAlot, below
			// 0.4 sends DragAlil, and anything in between sends nothing.
			Vector2 dif = touch.position - lastPos;
			if (Mathf.Abs(dif.magnitude)>0.7f) {
				cameraObject.SendMessage("DragAlot");
			} else if (Mathf.Abs(dif.magnitude) <0.4f) {
				cameraObject.SendMessage("DragAlil");
			}
			// Both values are reset only when a sample is taken, so the next check measures a
			// fresh window of more than 0.2 s.
			lastPos = touch.position;	
			bufferT=totalTime;
		}
		
		Vector3 screenOffset = Vector3.zero;
		screenOffset.x = touch.position.x/ScreenSize.x - 0.5f;
		screenOffset.y = touch.position.y/ScreenSize.y - 0.5f;
		
		Prefabs.instance.ExplodeAnim(QuadVis);
		
		// The brake material is applied only while the finger is in the middle half of the screen
		// width; elsewhere the marker keeps its prefab material.
		if (screenOffset.x > -0.25f && screenOffset.x < 0.25f) {
			QuadVis.GetComponentsInChildren<Renderer>()[0].material = Prefabs.instance.BrakeTouch;
		}
		
		
	}
	
	public virtual void Clean () {
		isDirty = false;
	}

	public virtual void Begin () {
		cameraObject = Camera.main;
		
    	QuadVis = (Transform)Object.Instantiate(Prefabs.instance.QuadTouch);
    	
    	ScreenSize.x = Screen.width;
    	ScreenSize.y = Screen.height;

		
	}

	public virtual void End () {
		cameraObject.SendMessage("EndHit");
		
		Object.Destroy(QuadVis.gameObject);
	}

}
