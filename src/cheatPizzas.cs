/*
 * Sends PizzaCheat to any Player-tagged collider that enters this trigger; BlinkTime and Main have
 * empty bodies.
 */
using System;
using UnityEngine;

[Serializable]
public class cheatPizzas : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player")
		{
			col.SendMessage("PizzaCheat");
		}
	}

	public virtual void BlinkTime()
	{
	}

	public virtual void Main()
	{
	}
}
