/*
 * Counts down health from projectile hits, 10 per Projectile-tagged trigger, and at zero or below
 * it detaches the animator, flags it dead, sends Tip 40 to the TipTracker object and deactivates
 * itself.
 */
using System;
using UnityEngine;

[Serializable]
public class WiderHp : MonoBehaviour
{
	public float health;

	public Animator aniMaster;

	public GameObject MenuMan;

	public WiderHp()
	{
		this.health = 70f;
	}

	public virtual void Start()
	{
		this.MenuMan = GameObject.FindGameObjectWithTag("TipTracker");
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Projectile")
		{
			this.SubtractHP(10f);
		}
	}

	public virtual void SubtractHP(float num)
	{
		this.health -= num;
		// With the default 70 health, the seventh hit lands exactly on 0, which already counts as
		// dead.
		if (!(this.health > 0f))
		{
			this.DieNow();
		}
	}

	public virtual void DieNow()
	{
		// Unparenting first keeps the animator's object active after this object is deactivated.
		this.aniMaster.transform.parent = null;
		this.aniMaster.SetBool("isDead", true);
		this.MenuMan.SendMessage("Tip", 40);
		this.gameObject.SetActive(false);
	}

	public virtual void Main()
	{
	}
}
