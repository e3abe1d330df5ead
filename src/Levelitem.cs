/*
 * Represents one level on a map. When a collider tagged "Trigger" enters it, or when SendIcon
 * runs, it sends its name, level number, camera target and icon data to other scene objects by
 * SendMessage. What it sends depends on isLockedbool, on isDelivery and on MedalCheck, which picks
 * a material from MedalMats or TowerMats. ReceiveMedal and isLocked set that state, and later
 * triggers and SendIcon read it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;


[Serializable]
public class Levelitem : MonoBehaviour
{
    public float ActualLevelNumber;

    public bool isLockedbool;

    public bool alreadyWon;

    public Texture thisTexture;

    public Material lockedMat;

    public bool isDelivery;

    /// <summary>
    /// Read as an array index after an int cast, so 2 picks element 2 and 1.5 truncates to 1; it
    /// must be a valid index into whichever of MedalMats or TowerMats the level uses.
    /// </summary>
    public float MedalCheck;

    public string NameString;

    public Transform camTarget;

    public Material[] MedalMats;

    public Material[] TowerMats;

    public GameObject LevelIcon;

    public GameObject MenuManager;

    public GameObject NameObj;

    public GameObject MedalIcon;

    public GameObject MapMedalIcon;

    public GameObject camObject;

    public float ScrollbarXpos;

    public Transform ScrollbarObj;

    public float ThumbXPos;

    public Transform ThumbObj;

    public GameObject LastTriggerChecker;

    public GameObject missionText;

    public GameObject tipsText;

    public string MyMission;

    public string MyTips;

    /// <summary>
    /// Values serialized in the scene or prefab replace these defaults when Unity loads the
    /// component.
    /// </summary>
    public Levelitem()
    {
        ActualLevelNumber = 4;
        isDelivery = true;
        MyMission = "MISSION: \nDESTROY FOOD PLANT TO OPEN \nCONTINENT FOR DELIVERY";
        MyTips = "OPEN AREA, DEFENSE & RANGED WEAPONS RECOMMENDED";
    }

    /// <summary>
    /// Stores the medal first so later triggers read it, then updates the map icon. An unlocked
    /// delivery level shows the medal material, and an unlocked non-delivery level reacts only to
    /// medal 1. A locked delivery level shows lockedMat, and a locked non-delivery level changes
    /// nothing more.
    /// </summary>
    public virtual void ReceiveMedal(float medalNum)
    {
        MedalCheck = medalNum;
        if (!isLockedbool)
        {
            if (!isDelivery)
            {
                if (medalNum == 1)
                {
                    MapMedalIcon.SetActive(true);
                    // Keeping this texture in thisTexture makes later OnTriggerEnter and SendIcon
                    // calls send the tower texture as the level icon.
                    thisTexture = TowerMats[2].mainTexture;
                    gameObject.GetComponent<Renderer>().material = TowerMats[2];
                    // The icon moves to the scene root before the next line deactivates
                    // camTarget's parent, so that deactivation cannot hide it through its old
                    // parent.
                    MapMedalIcon.transform.parent = null;
                    camTarget.parent.gameObject.SetActive(false);
                }
            }
            else
            {
                MapMedalIcon.SendMessage("NewMat", MedalMats[(int)MedalCheck]);
            }
        }
        else
        {
            if (!isDelivery)
            {
                return;
            }

            MapMedalIcon.SendMessage("NewMat", lockedMat);
        }
    }

    /// <summary>
    /// Sets the flag every other method checks; ReceiveMedal and later triggers take the locked
    /// branch only if this runs first.
    /// </summary>
    public virtual void isLocked()
    {
        isLockedbool = true;
        gameObject.GetComponent<Renderer>().material = lockedMat;
    }

    public virtual void AlreadyWon()
    {
        alreadyWon = true;
    }

    /// <summary>
    /// Only colliders tagged "Trigger" count. Sends the same level details as SendIcon, plus the
    /// hit to LastTriggerChecker and the mission and tips strings, but does not move the scrollbar
    /// or thumb.
    /// </summary>
    public virtual void OnTriggerEnter(Collider colobj)
    {
        if (colobj.tag == "Trigger")
        {
            LastTriggerChecker.SendMessage("TriggerHit", gameObject);
            NameObj.SendMessage("NameHere", NameString);
            MenuManager.SendMessage("ThisLevel", ActualLevelNumber);
            camObject.SendMessage("DifferentLevel", camTarget);
            missionText.SendMessage("NameHere", MyMission);
            tipsText.SendMessage("NameHere", MyTips);
            if (!isLockedbool)
            {
                MenuManager.SendMessage("Unlocked");
                LevelIcon.SendMessage("NewTex", thisTexture);
                if (!isDelivery)
                {
                    MedalIcon.SendMessage("NewMat", TowerMats[(int)MedalCheck]);
                    if (MedalCheck == 1)
                    {
                        MapMedalIcon.SetActive(true);
                    }
                }
                else
                {
                    MedalIcon.SendMessage("NewMat", MedalMats[(int)MedalCheck]);
                    MapMedalIcon.SendMessage("NewMat", MedalMats[(int)MedalCheck]);
                }
            }
            else
            {
                MenuManager.SendMessage("isLocked");
                LevelIcon.SendMessage("NewTex", lockedMat.mainTexture);
                if (!isDelivery)
                {
                    return;
                }

                MapMedalIcon.SendMessage("NewMat", lockedMat);
            }
        }
    }

    /// <summary>
    /// Runs only when started as a coroutine. Sets the scrollbar x before sending the level
    /// details, then places the thumb.
    /// </summary>
    public virtual System.Collections.IEnumerator SendIcon()
    {
        Vector3 scrollbarPos = ScrollbarObj.localPosition;
        scrollbarPos.x = ScrollbarXpos;
        ScrollbarObj.localPosition = scrollbarPos;
        NameObj.SendMessage("NameHere", NameString);
        MenuManager.SendMessage("ThisLevel", ActualLevelNumber);
        camObject.SendMessage("DifferentLevel", camTarget);
        if (!isLockedbool)
        {
            MenuManager.SendMessage("Unlocked");
            LevelIcon.SendMessage("NewTex", thisTexture);
            if (!isDelivery)
            {
                MedalIcon.SendMessage("NewMat", TowerMats[(int)MedalCheck]);
                if (MedalCheck == 1)
                {
                    MapMedalIcon.SetActive(true);
                }
            }
            else
            {
                MedalIcon.SendMessage("NewMat", MedalMats[(int)MedalCheck]);
                MapMedalIcon.SendMessage("NewMat", MedalMats[(int)MedalCheck]);
            }
        }
        else
        {
            MenuManager.SendMessage("isLocked");
            LevelIcon.SendMessage("NewTex", lockedMat.mainTexture);
            if (isDelivery)
            {
                MapMedalIcon.SendMessage("NewMat", lockedMat);
            }
        }

        // The thumb x is written now and again after 0.05 s, so any change made to it during that
        // wait is overwritten.
        Vector3 thumbPos = ThumbObj.localPosition;
        thumbPos.x = ThumbXPos;
        ThumbObj.localPosition = thumbPos;
        yield return new WaitForSeconds(0.05f);
        thumbPos = ThumbObj.localPosition;
        thumbPos.x = ThumbXPos;
        ThumbObj.localPosition = thumbPos;
    }

    /// <summary>
    /// With the collider off, OnTriggerEnter no longer runs for this item until EnableHits turns it
    /// back on.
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
}
