/*
 * Destroys the game object of any collider entering this trigger unless it is tagged Ignore.
 */
using System;
using UnityEngine;

namespace Assembly_UnityScript
{
	[Serializable]
	public class destroyTrigger : MonoBehaviour
	{
		public virtual void OnTriggerEnter(Collider col)
		{
			if (col.tag != "Ignore")
			{
				Destroy(col.gameObject);
			}
		}
	}
}
