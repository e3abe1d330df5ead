/*
 * Shows an upgrade's material on this icon through NewMat, remembers it, and puts back emptyMat on
 * Reset.
 */
using System;
using UnityEngine;

[Serializable]
public class IconSwapMat : MonoBehaviour
{
    public Material emptyMat;
    public Material currentMat;

    public virtual void NewMat(Material UpgMat)
    {
        currentMat = UpgMat;
        GetComponent<Renderer>().material = currentMat;
    }

    public virtual void Reset()
    {
        GetComponent<Renderer>().material = emptyMat;
    }

    public virtual void Main()
    {
    }
}
