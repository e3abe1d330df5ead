/*
 * A shield fixture for the cage tower that breaks when touched by a projectile, a high-damage
 * object or the player.
 */
using UnityEngine;

[System.Serializable]
public class EnergyFixture : MonoBehaviour
{
	public Animator aniMaster;
	public GameObject CageTower;
	
	public void Active()
	{
		aniMaster.SetBool("isActive", true);
	}
	
	public void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Projectile" || col.tag == "HighDamage" || col.tag == "Player")
		{
			aniMaster.SetBool("isDestroyed", true);
			
		    // This disables a collider so the same fixture cannot report a second hit before
		    // ShieldUp re-enables it.
		    GetComponentInChildren<Collider>().enabled = false;		
			CageTower.SendMessage("ShieldDamage");
		}
	}
	
	public void Main()
	{}
}
