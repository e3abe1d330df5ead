/*
 * Drives each Zombie found under this object toward the Player-tagged object. Start fills the
 * preassigned allZombies entries with each child's transform, animator and rigidbody. Every frame,
 * Update checks each entry's squared distance to the player. An entry in range faces the player
 * and, after a short delay, is pushed forward. An entry out of range has its timer and active flag
 * reset.
 */
using System;
using UnityEngine;

namespace Assembly_UnityScript
{
	[Serializable]
	public class ManageZombies : MonoBehaviour
	{
		public Zombie[] AllChildren;

		public Transform Player;

		public int i;

		public ZombieUnit[] allZombies;

		public ManageZombies()
		{
		}

		public virtual void Start()
		{
			Player = GameObject.FindGameObjectWithTag("Player").transform;
			AllChildren = this.GetComponentsInChildren<Zombie>();
			foreach (Zombie child in AllChildren)
			{
				if (child != this.transform)
				{
					// allZombies must already hold at least as many non-null entries as there are
					// Zombie children, because i only counts up from its stored value.
					this.allZombies[this.i].trans = child.transform;
					this.allZombies[this.i].aniMaster = child.transform.GetComponentInChildren<Animator>();
					this.allZombies[this.i].rby = child.transform.rigidbody;
					this.i++;
				}
			}
		}

		public virtual void Update()
		{
			int i = 0;
			for (int count = allZombies.Length; i < count; i++)
			{
				// The squared distance is compared with 3000, so the range is about 54.8 units,
				// which is the square root of 3000.
				if (!(Mathf.Abs((allZombies[i].trans.position - Player.position).sqrMagnitude) >= 3000f))
				{
					allZombies[i].aniMaster.SetBool("isMoving", true);
					allZombies[i].trans.LookAt(Player);
					allZombies[i].activeTimer = allZombies[i].activeTimer + Time.deltaTime;
					// A zombie starts moving only after more than 0.7 seconds spent in range
					// without leaving it.
					if (!(allZombies[i].activeTimer <= 0.7f))
					{
						allZombies[i].active = true;
					}
					if (allZombies[i].active)
					{
						Vector3 velocity = allZombies[i].rby.velocity;
						// Only the x and z components are overwritten, set to forward times 30.
						// The vertical velocity from gravity is kept.
						velocity.x = (allZombies[i].trans.forward * 30f).x;
						allZombies[i].rby.velocity = velocity;
						velocity = allZombies[i].rby.velocity;
						velocity.z = (allZombies[i].trans.forward * 30f).z;
						allZombies[i].rby.velocity = velocity;
					}
				}
				else
				{
					allZombies[i].activeTimer = 0f;
					allZombies[i].active = false;
				}
			}
		}
	}
}
