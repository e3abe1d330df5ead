/*
 * Moves a group of child enemies from one manager. Start records each child's transform and
 * rigidbody into allBigs, and Update moves every unit not marked dead according to its squared
 * distance to the Player. Close units keep charging along their current facing, mid-range units
 * turn toward the player and rush, and far units are marked inactive while their velocity is left
 * alone. Units are marked dead or fast by passing their GameObject to LeaveMeBe or fastone.
 */
using System;
using UnityEngine;

[Serializable]
public class BigUnit
{
	public Transform trans;

	public Rigidbody rby;

	public bool active;

	public bool dead;

	public bool veryfast;
}

[Serializable]
public class complexEnemyManager : MonoBehaviour
{
	public simpleBigEnemy[] AllChildren;

	public Transform Player;

	/// <summary>
	/// Next slot to fill in allBigs. It counts up from zero during Start.
	/// </summary>
	public int i;

	/// <summary>
	/// Entries are filled in place and never created here, so the array must already hold a BigUnit
	/// for every child found in Start.
	/// </summary>
	public BigUnit[] allBigs;

	public virtual void Start()
	{
		this.Player = GameObject.FindGameObjectWithTag("Player").transform;
		this.AllChildren = this.GetComponentsInChildren<simpleBigEnemy>();
		simpleBigEnemy[] allChildren = this.AllChildren;
		int index = 0;
		int length = allChildren.Length;
		while (index < length)
		{
			simpleBigEnemy bigEnemy = allChildren[index];
			if (bigEnemy != this.transform)
			{
				this.allBigs[this.i].trans = bigEnemy.transform;
				this.allBigs[this.i].rby = bigEnemy.transform.rigidbody;
				this.i++;
			}
			index++;
		}
	}

	public virtual void LeaveMeBe(GameObject deadUnit)
	{
		BigUnit[] allBigs = this.allBigs;
		int index = 0;
		int length = allBigs.Length;
		while (index < length)
		{
			BigUnit bigUnit = allBigs[index];
			// Matches by GameObject. A dead unit is skipped by Update from then on, but its entry
			// stays in the array.
			if (deadUnit == bigUnit.trans.gameObject)
			{
				bigUnit.dead = true;
			}
			index++;
		}
	}

	public virtual void fastone(GameObject fasty)
	{
		BigUnit[] allBigs = this.allBigs;
		int index = 0;
		int length = allBigs.Length;
		while (index < length)
		{
			BigUnit bigUnit = allBigs[index];
			if (fasty == bigUnit.trans.gameObject)
			{
				bigUnit.veryfast = true;
			}
			index++;
		}
	}

	public virtual void Update()
	{
		BigUnit[] allBigs = this.allBigs;
		int index = 0;
		int length = allBigs.Length;
		while (index < length)
		{
			BigUnit bigUnit = allBigs[index];
			if (!bigUnit.dead)
			{
				// A squared distance under 1000, roughly 31.6 units, counts as close. Only the x
				// and z velocity are replaced with forward*40, so fall speed is kept and the unit
				// does not re-aim.
				if (!(Mathf.Abs((bigUnit.trans.position - this.Player.position).sqrMagnitude) >= 1000f))
				{
					bigUnit.rby.velocity = new Vector3((bigUnit.trans.forward * 40f).x, bigUnit.rby.velocity.y, bigUnit.rby.velocity.z);
					bigUnit.rby.velocity = new Vector3(bigUnit.rby.velocity.x, bigUnit.rby.velocity.y, (bigUnit.trans.forward * 40f).z);
				}
				else if (!(Mathf.Abs((bigUnit.trans.position - this.Player.position).sqrMagnitude) >= 5000f))
				{
					bigUnit.trans.LookAt(this.Player);
					Quaternion rotation = bigUnit.trans.rotation;
					// After LookAt, the quaternion's x and z components are zeroed one at a time,
					// leaving only its y and w parts.
					rotation.x = 0f;
					bigUnit.trans.rotation = rotation;
					rotation = bigUnit.trans.rotation;
					rotation.z = 0f;
					bigUnit.trans.rotation = rotation;
					bigUnit.active = true;
					bigUnit.trans.gameObject.SendMessage("AnimMaybe");
					if (bigUnit.active)
					{
						// Between 1000 and 5000 squared, about 31.6 to 70.7 units, horizontal
						// speed becomes forward*100 and y velocity is taken from up*-10.
						bigUnit.rby.velocity = new Vector3((bigUnit.trans.forward * 100f).x, bigUnit.rby.velocity.y, bigUnit.rby.velocity.z);
						bigUnit.rby.velocity = new Vector3(bigUnit.rby.velocity.x, bigUnit.rby.velocity.y, (bigUnit.trans.forward * 100f).z);
						bigUnit.rby.velocity = new Vector3(bigUnit.rby.velocity.x, (bigUnit.trans.up * -10f).y, bigUnit.rby.velocity.z);
					}
				}
				else
				{
					bigUnit.active = false;
				}
			}
			index++;
		}
	}

	public virtual void Main()
	{
	}
}
