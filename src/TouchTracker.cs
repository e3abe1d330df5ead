/*
 * Turns one finger into a driving command by its horizontal position. The middle half of the
 * screen brakes, the left quarter steers left and the right quarter steers right. The was flags
 * record which commands are active, so moving into another zone stops the old command. End stops
 * the command for the zone where the finger was last.
 */
using UnityEngine;

[System.Serializable]
public class TouchTracker {
	public int fingerID;
	public Touch touch;
	public bool isDirty;
	public float totalTime;
	public Touch firstTouch;
	private Transform QuadVis;
	private Camera cameraObject;

	private GameObject PlayerJeep;
	private Vector2 ScreenSize;
	public bool wasLeftSteer = false;
	public bool wasRightSteer = false;
	public bool wasBrakes = false;
	private GameObject GameManager;
	
	public TouchTracker (Touch firstTouch) {
		fingerID = firstTouch.fingerId;
		this.firstTouch = firstTouch;
		
		Begin();
		Update(firstTouch);
	}
	
	public virtual void Update (Touch touch) {
		this.touch = touch;
		
		isDirty = true;
		
		totalTime = totalTime + Time.deltaTime;
		
		Ray ray = cameraObject.ScreenPointToRay(touch.position);
		
		QuadVis.position = ray.GetPoint(25);
		
		Vector3 screenOffset = Vector3.zero;
		// The offset is measured from the screen centre in fractions of the screen size, from -0.5
		// to 0.5 for on-screen touches.
		screenOffset.x = touch.position.x/ScreenSize.x - 0.5f;
		screenOffset.y = touch.position.y/ScreenSize.y - 0.5f;
		
		Prefabs.instance.ExplodeAnim(QuadVis);
		
		// On a 1000-pixel-wide screen, x from 250 to 750 gives an offset from -0.25 to 0.25 and
		// brakes; below 250 steers left and above 750 steers right.
		if (screenOffset.x >= -0.25f && screenOffset.x <= 0.25f) {
			PlayerJeep.SendMessage("Brakes");
			wasBrakes = true;
			QuadVis.GetComponentsInChildren<Renderer>()[0].material = Prefabs.instance.BrakeTouch;
			// Entering the brake zone stops whichever steering was active and clears both steering
			// flags.
			if (wasLeftSteer) {
				PlayerJeep.SendMessage("StopLeftSteer");
				wasRightSteer = false;
				wasLeftSteer = false;
			}
			if (wasRightSteer) {
				PlayerJeep.SendMessage("StopRightSteer");
				wasRightSteer = false;
				wasLeftSteer = false;
			}
		} else if (screenOffset.x < -0.25f) {
			// The start message is sent on every frame the finger stays in a zone; stop messages
			// are sent only when the finger changes zone.
			PlayerJeep.SendMessage("LeftSteer");
   		 	QuadVis.GetComponentsInChildren<Renderer>()[0].material = Prefabs.instance.SteerTouch;
			wasLeftSteer = true;
			// A finger swiped straight over from the other side stops that side's steering.
			if (wasRightSteer) {
				PlayerJeep.SendMessage("StopRightSteer");
				wasRightSteer = false;
			}
			if (wasBrakes) {
				PlayerJeep.SendMessage("StopBrakes");
				wasBrakes = false;
			}
		} else if (screenOffset.x > 0.25f) {
			PlayerJeep.SendMessage("RightSteer");
    	QuadVis.GetComponentsInChildren<Renderer>()[0].material = Prefabs.instance.SteerTouch;
			wasRightSteer = true;
			if (wasLeftSteer) {
				PlayerJeep.SendMessage("StopLeftSteer");
				wasLeftSteer = false;
			}
			if (wasBrakes) {
				PlayerJeep.SendMessage("StopBrakes");
				wasBrakes = false;
			}
		}
	}
	
	public virtual void Clean () {
		isDirty = false;
	}

	public virtual void Begin () {
		cameraObject = Camera.main;
		
		PlayerJeep = GameObject.FindGameObjectWithTag("Player");
		GameManager = GameObject.FindGameObjectWithTag("GameController");
    	QuadVis = (Transform)Object.Instantiate(Prefabs.instance.QuadTouch);
    	
    	ScreenSize.x = Screen.width;
    	ScreenSize.y = Screen.height;

		}

	public virtual void End () {
		Vector2 dif = touch.position - firstTouch.position;

		dif = dif / totalTime;

		Vector3 screenOffset = Vector3.zero;
		screenOffset.x = touch.position.x/ScreenSize.x - 0.5f;

		screenOffset.y = touch.position.y/ScreenSize.y - 0.5f;
		// End uses only the final position. A zone left earlier was already stopped when the
		// finger crossed out of it.
		if (screenOffset.x >= -0.25f && screenOffset.x <= 0.25f) {
			PlayerJeep.SendMessage("StopBrakes");
		} else if (screenOffset.x < -0.25f) {
			PlayerJeep.SendMessage("StopLeftSteer");
		} else if (screenOffset.x > 0.25f) {
			PlayerJeep.SendMessage("StopRightSteer");
		}
		Object.Destroy(QuadVis.gameObject);
	}

}
