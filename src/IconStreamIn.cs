/*
 * Slides this icon along -x each frame until it enters a collider tagged Trigger, then plays a
 * short recoil and stops. Reset puts it back at x = resetPos for another pass.
 */
using System;
using UnityEngine;

[Serializable]
public class IconStreamIn : MonoBehaviour
{
    public bool isStopped;
    public bool stopRecoil;
    public float recSpeed;
    public float resetPos;

    public IconStreamIn()
    {
        recSpeed = 1.4f;
        resetPos = 54;
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Trigger")
        {
            isStopped = true;
        }
    }

    public virtual void Update()
    {
        if (!isStopped)
        {
            // The step is per frame, not per second.
            transform.Translate(-0.3f, 0f, 0f);
        }
        else if (!stopRecoil)
        {
            Recoil();
            // recSpeed falls from 1.4 by one per second, so the recoil ends after about 0.7
            // seconds.
            recSpeed -= Time.deltaTime;
            if (recSpeed < 0.7f)
            {
                stopRecoil = true;
            }
        }
    }

    public virtual void Recoil()
    {
        if (!stopRecoil)
        {
            // The net step is 0.1 × (recSpeed - 1): +0.04 at first, 0 at recSpeed 1, and about
            // -0.03 near the end.
            transform.Translate(-0.1f, 0f, 0f);
            transform.Translate(0.1f * recSpeed, 0f, 0f);
        }
    }

    public virtual void Reset()
    {
        Vector3 itemPosition = transform.position;
        itemPosition.x = resetPos;
        transform.position = itemPosition;
        isStopped = false;
        stopRecoil = false;
        recSpeed = 1.4f;
    }

    public virtual void Main()
    {
    }
}
