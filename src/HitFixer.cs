/*
 * Keeps at most one icon with hits disabled. TriggerHit re-enables the previous icon before
 * disabling the new one. Reset re-enables the last one but keeps the reference.
 */
using System;
using UnityEngine;

[Serializable]
public class HitFixer : MonoBehaviour
{
    public GameObject lastHitDisablee;

    public virtual void TriggerHit(GameObject someIcon)
    {
        if (lastHitDisablee != null)
        {
            lastHitDisablee.SendMessage("EnableHits");
        }
        lastHitDisablee = someIcon;
        lastHitDisablee.SendMessage("DisableHits");
    }

    public virtual void Reset()
    {
        if (lastHitDisablee != null)
        {
            lastHitDisablee.SendMessage("EnableHits");
        }
    }

    public virtual void Main()
    {
    }
}
