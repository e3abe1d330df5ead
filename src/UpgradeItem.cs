/*
 * A garage upgrade slot. When a collider tagged "Trigger" enters it, it reports the hit to
 * LastTriggerChecker. It then sends its icon, upgrade object, price, damage, fire rate, floNum,
 * preview and name to the icon, garage, name and price objects. SendIcon sends the same set except
 * the hit report, damage and fire rate.
 */
using System;
using UnityEngine;

[Serializable]
public class UpgradeItem : MonoBehaviour
{
    /// <summary>
    /// Values serialized on the component replace these defaults when it loads.
    /// </summary>
    public UpgradeItem()
    {
        Damage = 0.1f;
        FireRate = 0.2f;
        floNum = 1;
    }

    public virtual void OnTriggerEnter(Collider colobj)
    {
        if (colobj.tag == "Trigger")
        {
            LastTriggerChecker.SendMessage("TriggerHit", gameObject);
            UpgIcon.SendMessage("NewTex", thisTexture);
            GarageObj.SendMessage("ThisUpgrade", actualUpgrade);
            GarageObj.SendMessage("ThisPrice", Price);
            GarageObj.SendMessage("ThisDamage", Damage);
            GarageObj.SendMessage("ThisFireRate", FireRate);
            GarageObj.SendMessage("ThisFlowt", floNum);
            GarageObj.SendMessage("PreVis", PreVis);
            NameObj.SendMessage("NameHere", NameString);
            PriceObj.SendMessage("NumberHere", Price);
        }
    }

    public virtual void SendIcon()
    {
        UpgIcon.SendMessage("NewTex", thisTexture);
        GarageObj.SendMessage("ThisUpgrade", actualUpgrade);
        GarageObj.SendMessage("ThisPrice", Price);
        GarageObj.SendMessage("ThisFlowt", floNum);
        GarageObj.SendMessage("PreVis", PreVis);
        NameObj.SendMessage("NameHere", NameString);
        PriceObj.SendMessage("NumberHere", Price);
    }

    /// <summary>
    /// With the collider off, OnTriggerEnter no longer runs, so the slot sends nothing on trigger
    /// contact until EnableHits.
    /// </summary>
    public virtual void DisableHits()
    {
        gameObject.GetComponent<Collider>().enabled = false;
    }

    public virtual void EnableHits()
    {
        gameObject.GetComponent<Collider>().enabled = true;
    }

    public virtual void Main()
    {
    }

    public Texture thisTexture;

    public float Price;

    public float Damage;

    public float FireRate;

    public float floNum;

    public string NameString;

    public GameObject PreVis;

    public GameObject actualUpgrade;

    public GameObject UpgIcon;

    public GameObject GarageObj;

    public GameObject NameObj;

    public GameObject PriceObj;

    public GameObject LastTriggerChecker;
}
