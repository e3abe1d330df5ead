using System;
using UnityEngine;

[Serializable]
public class SauceCheeseAdder : MonoBehaviour
{
	// The spread child of the dough prefab. The pizza manager (pizzalevel on the main camera)
	// sends Saucy, Cheesy and Cheesaint, and gets PourNow, PourNever and the ratings back.
	public GameObject pizzaManager;

	// Sauce and cheese grow by one per second while they flow. A good amount lies within
	// window / (1 + difficulty) of fullAmount, from least to most.
	public float fullAmount;

	public float window;

	public float least;

	public float most;

	public float sauceAmount;

	public float cheeseAmount;

	public bool saucing;

	public bool pouring;

	public bool grating;

	public SauceCheeseAdder()
	{
		this.fullAmount = 2f;
		this.window = 1f;
	}

	public virtual void Saucy(float diff)
	{
		this.pizzaManager = GameObject.FindGameObjectWithTag("MainCamera");
		this.least = this.fullAmount - this.window / (1f + diff);
		this.most = this.fullAmount + this.window / (1f + diff);
		this.saucing = true;
	}

	public virtual void Update()
	{
		if (this.saucing)
		{
			// A held touch pours; lifting it stops the pour and rates the sauce.
			if (Input.touches.Length > 0)
			{
				if (!this.pouring)
				{
					this.pouring = true;
					this.pizzaManager.SendMessage("PourNow");
				}
				this.sauceAmount += Time.deltaTime;
			}
			else if (this.pouring)
			{
				this.pouring = false;
				this.pizzaManager.SendMessage("PourNever");
				if (this.sauceAmount < this.least)
				{
					this.pizzaManager.SendMessage("MoreSauce");
				}
				else if (this.sauceAmount > this.most)
				{
					this.saucing = false;
					this.pizzaManager.SendMessage("ShitSauce");
				}
				else
				{
					this.saucing = false;
					this.pizzaManager.SendMessage("PerfectSauce");
				}
			}
		}
		if (this.grating)
		{
			this.cheeseAmount += Time.deltaTime;
		}
	}

	public virtual void Cheesy()
	{
		this.grating = true;
	}

	public virtual void Cheesaint()
	{
		if (this.grating)
		{
			this.grating = false;
			if (this.cheeseAmount < this.least)
			{
				this.pizzaManager.SendMessage("MoreChee");
			}
			else if (this.cheeseAmount > this.most)
			{
				this.pizzaManager.SendMessage("BadChee");
			}
			else
			{
				this.pizzaManager.SendMessage("PerfectChee");
			}
		}
	}

	public virtual void Main()
	{
	}
}
