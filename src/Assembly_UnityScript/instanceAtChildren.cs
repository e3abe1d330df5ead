/*
 * Spawns copies of a rigidbody prefab at every spawn point on start. GetComponentsInChildren also
 * returns this object's own transform, so its position is a spawn point too. Nothing spawns when
 * instObject is unset.
 */
using System;
using UnityEngine;

namespace Assembly_UnityScript
{
	[Serializable]
	public class instanceAtChildren : MonoBehaviour
	{
		public Transform[] instPoints;

		public Rigidbody instObject;

		public GameObject exclamation;

		public bool willDestroy = true;

		public virtual void Start()
		{
			GetPoints();
		}

		public virtual void GetPoints()
		{
			instPoints = transform.GetComponentsInChildren<Transform>();
			InstanceNow();
		}

		public virtual void InstanceNow()
		{
			RaycastHit blankHit;
			float ypos = 0f;

			if (instObject != null)
			{
				foreach (Transform tr in instPoints)
				{
					//pos fix
					blankHit = new RaycastHit();
					// Casts straight down to find the ground height for the warning sign. When
					// nothing is hit, ypos keeps the previous point's value, or 0 for the first
					// point.
					if (Physics.Raycast(tr.position, Vector3.down, out blankHit))
					{
						ypos = blankHit.point.y;
					}

					Vector3 instantPositionFixed = tr.position;
					instantPositionFixed.y = ypos + 0.1f;

					// willDestroy picks between spawns that last five seconds and spawns that
					// stay.
					if (willDestroy)
					{
						GameObject warningSign = (GameObject)Instantiate(exclamation, instantPositionFixed, transform.rotation);
						warningSign.transform.localEulerAngles = new Vector3(90, 0, 0);

						Destroy(warningSign, 5);

						// The spawned copy uses the point's own position, not the ground-corrected
						// one used for the sign.
						Rigidbody shotclone = (Rigidbody)Instantiate(instObject, tr.position, tr.rotation);
						Destroy(shotclone.gameObject, 5);
					}
					else
					{
						Rigidbody normalclone = (Rigidbody)Instantiate(instObject, tr.position, tr.rotation);
					}
				}
			}
		}
	}
}
