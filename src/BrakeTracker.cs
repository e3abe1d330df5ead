/*
 * Follows one finger for braking. At creation it finds the main camera and the player, and spawns
 * a touch marker. Each update moves the marker under the finger, grows or fades it through
 * Prefabs, and sends Brakes to the player. End sends StopBrakes and destroys the marker. Begin
 * must run before Update because Update uses the camera, marker and player; the constructor keeps
 * that order.
 */
using UnityEngine;

[System.Serializable]
public class BrakeTracker {
	public int fingerID;
	public Touch touch;
	public bool isDirty;
	public float totalTime;
	public Touch firstTouch;
	private Transform QuadVis;
	private Camera cameraObject;

	private GameObject PlayerJeep;
	private Vector2 ScreenSize;
	
	private GameObject GameManager;
	
	public BrakeTracker (Touch firstTouch) {
		fingerID = firstTouch.fingerId;
		this.firstTouch = firstTouch;
		
		Begin();
		Update(firstTouch);
	}
	
	public virtual void Update (Touch touch) {
		this.touch = touch;
		
		isDirty = true;
		
		// totalTime sums the frame times of every frame this finger was updated, starting with the
		// frame it began.
		totalTime = totalTime + Time.deltaTime;
		
		Ray ray = cameraObject.ScreenPointToRay(touch.position);
		
		// The marker sits 25 units along the camera ray through the touch point.
		QuadVis.position = ray.GetPoint(25);
		
		Vector3 screenOffset = Vector3.zero;
		screenOffset.x = touch.position.x/ScreenSize.x - 0.5f;
		screenOffset.y = touch.position.y/ScreenSize.y - 0.5f;
		
		Prefabs.instance.ExplodeAnim(QuadVis);
		
		// Brakes is sent on every frame the finger is down, not only on the first.
		PlayerJeep.SendMessage("Brakes");
    	
    	QuadVis.GetComponentsInChildren<Renderer>()[0].material = Prefabs.instance.BrakeTouch;
	}
	
	public virtual void Clean () {
		isDirty = false;
	}

	public virtual void Begin () {
		cameraObject = Camera.main;
		
		PlayerJeep = GameObject.FindGameObjectWithTag("Player");
		GameManager = GameObject.FindGameObjectWithTag("GameController");
    	QuadVis = (Transform)Object.Instantiate(Prefabs.instance.QuadTouch);
    	
    	// The screen size is read once here, not on every update.
    	ScreenSize.x = Screen.width;
    	ScreenSize.y = Screen.height;

		}

	public virtual void End () {
		Vector2 dif = touch.position - firstTouch.position;

		dif = dif / totalTime;

		Vector3 screenOffset = Vector3.zero;
		screenOffset.x = touch.position.x/ScreenSize.x - 0.5f;
		screenOffset.y = touch.position.y/ScreenSize.y - 0.5f;

		PlayerJeep.SendMessage("StopBrakes");


		Object.Destroy(QuadVis.gameObject);
	}

}
