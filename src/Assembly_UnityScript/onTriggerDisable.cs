/*
 * Disables this object as soon as a Player-tagged collider enters its trigger.
 */
using System;
using UnityEngine;

namespace Assembly_UnityScript
{
	[Serializable]
	public class onTriggerDisable : MonoBehaviour
	{
		public virtual void OnTriggerEnter(Collider col)
		{
			if (col.tag == "Player")
			{
				this.gameObject.SetActive(false);
			}
		}
	}
}
