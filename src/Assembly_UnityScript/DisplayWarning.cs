/*
 * Hides the warning object at start; when a Player-tagged collider enters, it shows the warning
 * for two seconds, hides it again and then disables this trigger object.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assembly_UnityScript
{
	[Serializable]
	public class DisplayWarning : MonoBehaviour
	{
		public GameObject warner;

		public virtual void Start()
		{
			warner.SetActive(false);
		}

		public virtual IEnumerator OnTriggerEnter(Collider col)
		{
			if (col.tag == "Player")
			{
				warner.SetActive(true);
				yield return new WaitForSeconds(2f);
				warner.SetActive(false);
				this.gameObject.SetActive(false);
			}
		}
	}
}
