/*
 * After timeWait seconds, enables every listed object for activeTime seconds, then disables them
 * and this object.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assembly_UnityScript
{
	[Serializable]
	public class timerEnable : MonoBehaviour
	{
		public float timer;

		public float timeWait = 15f;

		public float activeTime = 3f;

		public GameObject[] enablees;

		public virtual void Update()
		{
			timer = timer + Time.deltaTime;
			// The timer is never reset, so once past the threshold a new coroutine starts every
			// frame until this object is disabled.
			if (timer >= timeWait)
			{
				StartCoroutine(EnableTemp(activeTime));
			}
		}

		public virtual IEnumerator EnableTemp(float num)
		{
			foreach (GameObject enablee in enablees)
			{
				enablee.SetActive(true);
			}
			yield return new WaitForSeconds(num);
			foreach (GameObject enablee in enablees)
			{
				enablee.SetActive(false);
			}
			this.gameObject.SetActive(false);
		}
	}
}
