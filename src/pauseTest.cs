/*
 * Pause toggles game time between frozen and normal speed.
 */
using UnityEngine;

[System.Serializable]
public class pauseTest : MonoBehaviour {
	public virtual void Pause () {
		// Any nonzero scale, such as 0.5, becomes 0, and 0 becomes 1.
		if (Time.timeScale != 0) Time.timeScale = 0; else Time.timeScale = 1;
	}

	public virtual void Main () {
	}

}
