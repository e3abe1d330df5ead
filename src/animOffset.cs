/*
 * Waits Staged seconds, or a random 0.1 to 1.5 seconds when rando is set, then sets the animator's
 * canStart flag, so start times can differ between objects.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class animOffset : MonoBehaviour
{
	public Animator aniMaster;

	public float Staged;

	public bool rando;

	public virtual IEnumerator Start()
	{
		if (rando)
		{
			this.Staged = UnityEngine.Random.Range(0.1f, 1.5f);
		}
		yield return new WaitForSeconds(Staged);
		this.aniMaster.SetBool("canStart", true);
	}

	public virtual void Main()
	{
	}
}
