using UnityEngine;
using System.Collections;

/// <summary>
/// Touch steering's input manager, on the level's touch visualizer object (the HUD shows it in
/// touch mode): one TouchTracker per finger, begun on its first frame and ended when it lifts.
/// </summary>
[System.Serializable]
public class TouchInputManager : MonoBehaviour {
	public ArrayList trackers;
	public Hashtable trackerDictionary;

	public TouchInputManager () {
		trackers = new ArrayList();
		trackerDictionary = new Hashtable();
	}
	
	public virtual void Update () {
		foreach (TouchTracker tracker in trackers) {
			tracker.Clean();
		}
		
		foreach (Touch touch in Input.touches) {
			TouchTracker tracker = (TouchTracker)trackerDictionary[touch.fingerId];
			if (tracker != null) {
				tracker.Update(touch);
			}
			else {
				TouchTracker newTracker = new TouchTracker(touch);
				trackers.Add(newTracker);
				trackerDictionary[touch.fingerId] = newTracker;
			}
		}
		
		foreach (TouchTracker tracker in trackers.ToArray()) {
			if (!tracker.isDirty) {
				tracker.End();
				trackers.Remove(tracker);
				trackerDictionary[tracker.fingerID] = null;
			}
		}
	}
	
	public virtual void Main () {
	}

}
