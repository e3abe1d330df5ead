/*
 * Makes a falling object tumble at start, then halts it on its first contact with anything not
 * tagged Ignore. Start gives each axis a random angular velocity and adds a downward velocity
 * kick. On a hit, the animator's hasHit flag is set and Stopall runs. Stopall turns off gravity,
 * vertical speed and spin, clears the rotation's x and z parts, and disables the collider shortly
 * afterwards.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assembly_UnityScript
{
	[Serializable]
	public class OnhitAnim : MonoBehaviour
	{
		public GameObject animObj;

		public Animator aniMaster;

		public virtual void Start()
		{
			aniMaster = animObj.GetComponent<Animator>();
			// The integer overload of Range excludes the upper bound, so each axis gets a whole
			// value from -4 to 3.
			int Rng1 = UnityEngine.Random.Range(-4, 4);
			Vector3 angular = GetComponent<Rigidbody>().angularVelocity;
			angular.x = Rng1;
			GetComponent<Rigidbody>().angularVelocity = angular;
			int Rng2 = UnityEngine.Random.Range(-4, 4);
			angular = GetComponent<Rigidbody>().angularVelocity;
			angular.y = Rng2;
			GetComponent<Rigidbody>().angularVelocity = angular;
			int Rng3 = UnityEngine.Random.Range(-4, 4);
			angular = GetComponent<Rigidbody>().angularVelocity;
			angular.z = Rng3;
			GetComponent<Rigidbody>().angularVelocity = angular;
			// Subtracts 16 from the current vertical speed, so a body at rest starts falling at
			// -16.
			float Speed = GetComponent<Rigidbody>().velocity.y - 16;
			Vector3 velocity = GetComponent<Rigidbody>().velocity;
			velocity.y = Speed;
			GetComponent<Rigidbody>().velocity = velocity;
		}

		/// <summary>
		/// Both solid collisions and trigger overlaps count, so the object stops whichever kind of
		/// collider it meets.
		/// </summary>
		public virtual void OnCollisionEnter(Collision col)
		{
			if (col.collider.tag != "Ignore")
			{
				aniMaster.SetBool("hasHit", true);
				StartCoroutine(Stopall());
			}
		}

		public virtual void OnTriggerEnter(Collider col)
		{
			if (col.tag != "Ignore")
			{
				aniMaster.SetBool("hasHit", true);
				StartCoroutine(Stopall());
			}
		}

		public virtual IEnumerator Stopall()
		{
			GetComponent<Rigidbody>().useGravity = false;
			Vector3 velocity = GetComponent<Rigidbody>().velocity;
			velocity.y = 0;
			GetComponent<Rigidbody>().velocity = velocity;
			Vector3 angular = GetComponent<Rigidbody>().angularVelocity;
			angular.x = 0;
			GetComponent<Rigidbody>().angularVelocity = angular;
			angular = GetComponent<Rigidbody>().angularVelocity;
			angular.y = 0;
			GetComponent<Rigidbody>().angularVelocity = angular;
			angular = GetComponent<Rigidbody>().angularVelocity;
			angular.z = 0;
			GetComponent<Rigidbody>().angularVelocity = angular;
			Quaternion rotation = transform.rotation;
			rotation.x = 0;
			transform.rotation = rotation;
			rotation = transform.rotation;
			rotation.z = 0;
			transform.rotation = rotation;
			// The collider stays enabled for 0.11 seconds after the hit before it is turned off.
			yield return new WaitForSeconds(0.11f);
			GetComponent<Collider>().enabled = false;
		}
	}
}
