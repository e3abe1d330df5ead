using System;
using UnityEngine;

/// <summary>
/// Tilt tutorial prompt: mirrors device tilt and fades its targets once the player has held a left
/// tilt long enough.
/// </summary>
[Serializable]
public class DisplayAccelerometer : MonoBehaviour
{
    public float MaxRot;
    public Transform AnchorObj;
    public float targetRot;
    public float targetTimer;
    public GameObject[] FadeObjs;
    public bool sendOnce;

    public DisplayAccelerometer()
    {
        MaxRot = 0.5f;
        targetRot = -0.55f;
    }

    public virtual void Update()
    {
        // sendOnce makes the Fade messages go out a single time; afterwards the prompt stops
        // updating. While time is stopped the prompt waits.
        if (!sendOnce && Time.timeScale != 0)
        {
            var v = Input.acceleration;
            v.x = Mathf.Clamp(v.x, -MaxRot, MaxRot);
            var turn = v.x;
            float alpha;
            Color itemColor;
            Quaternion rotation = transform.localRotation;
            rotation.z = Mathf.Lerp(transform.localRotation.z, -turn * 0.4f, (Time.deltaTime * 20) / Time.timeScale);
            transform.localRotation = rotation;
            Vector3 anchorPos = AnchorObj.localPosition;
            anchorPos.x = Mathf.Lerp(AnchorObj.localPosition.x, -turn * 0.65f, (Time.deltaTime * 20) / Time.timeScale);
            AnchorObj.localPosition = anchorPos;
            // The tilt is read before the clamp, so the default targetRot of -0.55 asks for a left
            // tilt a little past what the prompt shows.
            if (Input.acceleration.x <= targetRot)
            {
                targetTimer += (Time.deltaTime * 8) / Time.timeScale;
            }
            // At 8 per unscaled second the 1.2 threshold is reached after about 0.15 seconds of
            // qualifying frames.
            if (targetTimer > 1.2f)
            {
                foreach (var item in FadeObjs)
                {
                    item.SendMessage("Fade");
                }
                sendOnce = true;
            }
            else
            {
                // Alpha rises from 0.4 at zero time to about 1.4 at the threshold; colour alpha
                // above 1 has no extra effect.
                alpha = targetTimer / 1.2f + 0.4f;
                itemColor = GetComponent<Renderer>().material.color;
                itemColor.a = alpha;
                GetComponent<Renderer>().material.color = itemColor;
            }
        }
    }

    public virtual void Main()
    {
    }
}
