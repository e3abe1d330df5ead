/*
 * Runs the same per-finger cycle as the brake manager, but with PizzaTouch trackers. Each frame it
 * clears every flag and updates or starts a tracker for each current touch. It then ends any
 * tracker whose finger was not reported this frame, which destroys its marker.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MakePizzaManager : MonoBehaviour {
	public ArrayList trackers;
	public Hashtable trackerDictionary;

	public MakePizzaManager () {
		trackers = new ArrayList();
		trackerDictionary = new Hashtable();
	}
	
	public virtual void Update () {
		foreach (PizzaTouch tracker in trackers) {
			tracker.Clean();
		}
		
		foreach (Touch touch in Input.touches) {
			// A finger id whose entry EndTracking set to null reads back null here, so that finger
			// gets a fresh tracker.
			PizzaTouch tracker = (PizzaTouch)trackerDictionary[touch.fingerId];
			if (tracker != null) {
				tracker.Update(touch);
			}
			else {
				BeginTracking(touch);
			}
		}
		
		// Trackers to end are collected first, because EndTracking removes them from trackers.
		ArrayList removeMe = new ArrayList();
		
		foreach (PizzaTouch tracker in trackers) {
			if (!tracker.isDirty) {
				removeMe.Add(tracker);
			}
		}
		
		foreach (PizzaTouch tracker in removeMe) {
			EndTracking(tracker);
		}
	}
	
	public virtual PizzaTouch BeginTracking (Touch touch) {
		PizzaTouch tracker = new PizzaTouch(touch);
		trackers.Add(tracker);
		trackerDictionary[touch.fingerId]=tracker;
		return tracker;
	}
	
	public virtual void EndTracking (PizzaTouch tracker) {
		tracker.End ();
		trackers.Remove(tracker);
		trackerDictionary[tracker.fingerID]=null;
	}
	
	public virtual void Main () {
	}

}
