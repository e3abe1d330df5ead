/*
 * When a collider with the configured tag enters, sends the configured message to each listed
 * object, then disables this object one second later.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assembly_UnityScript
{
	[Serializable]
	public class OnTriggerSend : MonoBehaviour
	{
		public string messageSend = "Go";

		public GameObject[] Sendee;

		public string tagString = "Player";

		public virtual void OnTriggerEnter(Collider col)
		{
			if (col.tag == tagString)
			{
				foreach (GameObject sendee in Sendee)
				{
					sendee.SendMessage(messageSend);
				}
				StartCoroutine(TurnOffNow());
			}
		}

		public virtual IEnumerator TurnOffNow()
		{
			// Entries during this second still fire the sends again.
			yield return new WaitForSeconds(1f);
			this.gameObject.SetActive(false);
		}
	}
}
