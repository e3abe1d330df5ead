/*
 * Follows a weapon object and reports targets to it through messages. MyWeapon sets the weapon.
 * Each physics step copies the weapon's position and rotation, destroys this object once the
 * weapon is gone, and sends noTarget while no target is held. A Player-tagged collider staying in
 * the trigger becomes the target and is passed on via newTarget. TooFar clears the target so
 * another can be picked.
 */
using System;
using UnityEngine;

namespace Assembly_UnityScript
{
	[Serializable]
	public class MissableTargetRanged : MonoBehaviour
	{
		public GameObject Weapon;

		public GameObject currentTarget;

		public Transform t1;

		public Transform t2;

		public MissableTargetRanged()
		{
		}

		public virtual void Start()
		{
			t1 = GameObject.FindGameObjectWithTag("T1").transform;
			t2 = GameObject.FindGameObjectWithTag("T2").transform;
		}

		public virtual void MyWeapon(GameObject obj)
		{
			Weapon = obj;
		}

		public virtual void TrackHere(GameObject obj)
		{
		}

		public virtual void FixedUpdate()
		{
			if (Weapon != null)
			{
				this.transform.position = Weapon.transform.position;
				this.transform.rotation = Weapon.transform.rotation;
			}
			else
			{
				Destroy(this.gameObject);
			}
			if (currentTarget == null && Weapon != null)
			{
				Weapon.SendMessage("noTarget");
			}
		}

		public virtual void OnTriggerStay(Collider col)
		{
			if (col.tag == "Player" && currentTarget == null && col.gameObject != null)
			{
				currentTarget = col.gameObject;
				Weapon.SendMessage("newTarget", currentTarget.transform);
			}
		}

		public virtual void TooFar()
		{
			currentTarget = null;
		}
	}
}
