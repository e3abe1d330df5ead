/*
 * Turns each active touch into a BrakeTracker kept across frames by finger id, and ends the
 * trackers whose finger is no longer reported. Each Update clears every tracker's dirty flag. It
 * then updates or creates a tracker for each current touch, which sets the flag again, and finally
 * ends the trackers that are still clean.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BrakeInputManager : MonoBehaviour {
	public ArrayList trackers;
	public Hashtable trackerDictionary;

	public BrakeInputManager () {
		trackers = new ArrayList();
		trackerDictionary = new Hashtable();
	}
	
	public virtual void Update () {
		foreach (BrakeTracker tracker in trackers) {
			tracker.Clean();
		}
		
		foreach (Touch touch in Input.touches) {
			BrakeTracker tracker = (BrakeTracker)trackerDictionary[touch.fingerId];
			if (tracker != null) {
				tracker.Update(touch);
			}
			else {
				BeginTracking(touch);
			}
		}
		
		// Trackers to end are gathered first, because removing from trackers while looping over it
		// would break the enumerator.
		ArrayList removeMe = new ArrayList();
		
		foreach (BrakeTracker tracker in trackers) {
			if (!tracker.isDirty) {
				removeMe.Add(tracker);
			}
			else {
				Debug.Log ("DirtyTracker");
			}
		}
		
		foreach (BrakeTracker tracker in removeMe) {
			EndTracking(tracker);
		}
	}
	
	public virtual BrakeTracker BeginTracking (Touch touch) {
		BrakeTracker tracker = new BrakeTracker(touch);
		trackers.Add(tracker);
		trackerDictionary[touch.fingerId]=tracker;
		return tracker;
	}
	
	public virtual void EndTracking (BrakeTracker tracker) {
		tracker.End ();
		trackers.Remove(tracker);
		// The entry is set to null, not removed; the lookup in Update treats null as absent, so a
		// reused finger id starts a new tracker.
		trackerDictionary[tracker.fingerID]=null;
	}
	
	public virtual void Main () {
	}

}
