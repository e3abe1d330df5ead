/*
 * Per-zombie data used by ManageZombies: cached components, an in-range timer and an active flag.
 */
using System;
using UnityEngine;

namespace Assembly_UnityScript
{
	[Serializable]
	public class ZombieUnit
	{
		public Transform trans;

		public Animator aniMaster;

		public Rigidbody rby;

		public float activeTimer;

		public bool active;
	}
}
