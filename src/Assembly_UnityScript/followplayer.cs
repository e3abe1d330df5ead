/*
 * Each frame, places this object 100 units directly above the assigned player's position.
 */
using System;
using UnityEngine;

namespace Assembly_UnityScript
{
	[Serializable]
	public class followplayer : MonoBehaviour
	{
		public GameObject Player;

		public virtual void Update()
		{
			transform.position = Player.transform.position + new Vector3(0, 100, 0);
		}
	}
}
