/*
 * Runs the win sequence when the player enters the trigger. It stops the player and shows the win
 * screen; after 0.4 seconds it sends WinFreeze to the player and asks the UI manager for scores.
 * Each score reply arrives through a ThisMuch method and is forwarded to a slot on the win screen.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assembly_UnityScript
{
	[Serializable]
	public class WinLevel : MonoBehaviour
	{
		public GameObject uiManager;

		public GameObject WinScreen;

		public float ThisLevelTime = 95f;

		public virtual IEnumerator OnTriggerEnter(Collider col)
		{
			if (col.tag == "Player")
			{
				col.SendMessage("Stop");
				WinScreen.SetActive(true);
				yield return new WaitForSeconds(0.4f);

				col.SendMessage("WinFreeze", this.gameObject);

				SendPoints();
			}
		}

		public virtual void SendPoints()
		{
			uiManager.SendMessage("HowMuchTip", this.gameObject);
		}

		public virtual void ThisMuchAir(float num)
		{
			WinScreen.SendMessage("SlotOne", num);
		}

		public virtual void ThisMuchTip(float num)
		{
			WinScreen.SendMessage("SlotTwo", num);
		}

		public virtual void ThisMuchSpeed(float num)
		{
			// The speed slot receives the level time divided by the reported time, so 95 / 100
			// gives 0.95.
			WinScreen.SendMessage("SlotThree", ThisLevelTime / num);
		}

		public virtual void ThisMuchDeath(float num)
		{
			WinScreen.SendMessage("SlotFour", num);
		}

		public virtual void ThisMuchPizza(float num)
		{
			WinScreen.SendMessage("SlotFive", num);
		}
	}
}
