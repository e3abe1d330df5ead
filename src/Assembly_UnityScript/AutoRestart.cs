/*
 * On start, sends a Restart message to the assigned object once.
 */
using System;
using UnityEngine;

namespace Assembly_UnityScript
{
	[Serializable]
	public class AutoRestart : MonoBehaviour
	{
		public GameObject SendToObj;

		public virtual void Start()
		{
			SendToObj.SendMessage("Restart");
		}
	}
}
