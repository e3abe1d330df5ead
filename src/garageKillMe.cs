/*
 * Destroys its own GameObject when GarageKillPlease is called.
 */
using System;
using UnityEngine;

[Serializable]
public class garageKillMe : MonoBehaviour
{
	public virtual void GarageKillPlease()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void Main()
	{
	}
}
