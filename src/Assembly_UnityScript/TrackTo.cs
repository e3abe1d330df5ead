/*
 * Turns this object to face the assigned target every frame.
 */
using System;
using UnityEngine;

namespace Assembly_UnityScript
{
	[Serializable]
	public class TrackTo : MonoBehaviour
	{
		public Transform target;

		public virtual void Update()
		{
			transform.LookAt(target);
		}
	}
}
