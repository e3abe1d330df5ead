/*
 * Tilts this object around its local x with the phone's sideways acceleration. Each frame it eases
 * the x part of the local rotation quaternion, not an Euler angle, toward 0.4 times the clamped
 * tilt. nega mirrors the direction.
 */
using System;
using UnityEngine;

[Serializable]
public class Accel_SimpleDisplay : MonoBehaviour
{
    public float MaxRot;
    public bool nega;

    public Accel_SimpleDisplay()
    {
        MaxRot = 0.5f;
    }

    public virtual void Update()
    {
        // While time is stopped the display waits.
        if (Time.timeScale == 0)
            return;
        var v = Input.acceleration;
        // With the default MaxRot of 0.5, a reading of 0.8 is cut to 0.5, so the eased target
        // never passes ±0.2.
        v.x = Mathf.Clamp(v.x, -MaxRot, MaxRot);
        var turn = v.x;
        if (!nega)
        {
            Quaternion rotation = transform.localRotation;
            // Dividing by timeScale keeps the easing speed the same in slow motion.
            rotation.x = Mathf.Lerp(transform.localRotation.x, turn * 0.4f, (Time.deltaTime * 20) / Time.timeScale);
            transform.localRotation = rotation;
        }
        else
        {
            Quaternion rotation = transform.localRotation;
            rotation.x = Mathf.Lerp(transform.localRotation.x, -turn * 0.4f, (Time.deltaTime * 20) / Time.timeScale);
            transform.localRotation = rotation;
        }
    }

    public virtual void Main()
    {
    }
}
