/*
 * On start, reparents this object under the assigned transform, keeping its world position.
 */
using System;
using UnityEngine;

namespace Assembly_UnityScript
{
	[Serializable]
	public class RunTimeParent : MonoBehaviour
	{
		public Transform parentToBe;

		public virtual void Start()
		{
			transform.parent = parentToBe;
		}
	}
}
