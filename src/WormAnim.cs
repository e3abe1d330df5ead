/*
 * Exposes SlowBrake, which sets the animator's "start" flag to true.
 */
using UnityEngine;

[System.Serializable]
public class WormAnim: MonoBehaviour{


	public Animator aniMaster;

	public virtual void SlowBrake () {
		aniMaster.SetBool("start", true);

	}

	public virtual void Main () {
	}
}
