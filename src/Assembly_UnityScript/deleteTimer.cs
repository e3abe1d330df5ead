/*
 * Accumulates frame time and destroys the assigned object once more than timedelay seconds, five
 * by default, have passed.
 */
using System;
using UnityEngine;

namespace Assembly_UnityScript
{
	[Serializable]
	public class deleteTimer : MonoBehaviour
	{
		public float timedelay = 5f;

		public float timerhold;

		public GameObject delObj;

		public virtual void Update()
		{
			timerhold = timerhold + Time.deltaTime;

			if (timerhold > timedelay)
			{
				Destroy(delObj);
			}
		}
	}
}
