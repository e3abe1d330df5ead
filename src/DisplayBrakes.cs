using System;
using UnityEngine;

/// <summary>
/// Brake tutorial prompt: counts how long a touch is held and fades its targets once pressingTime
/// is passed.
/// </summary>
[Serializable]
public class DisplayBrakes : MonoBehaviour
{
    public Transform AnchorObj;
    public float targetTimer;
    public float pressingTime;
    public bool isPressed;
    public GameObject[] FadeObjs;
    public bool sendOnce;
    public MeshRenderer meshRend;
    public MeshRenderer meshRend2;
    public bool isSteer;

    public DisplayBrakes()
    {
        pressingTime = 1;
    }

    public virtual void Update()
    {
        var IsPressedBool = true;
        if (!sendOnce)
        {
            int i = 0;
            var iter = Input.touches;
            // Only Began and Ended phases change isPressed, so it stays set across frames between
            // those events.
            for (int len = iter.Length; i < len; i++)
            {
                var touch = iter[i];
                if (touch.phase == TouchPhase.Began)
                {
                    isPressed = true;
                }
                if (touch.phase == TouchPhase.Ended)
                {
                    isPressed = false;
                }
            }
            if (isPressed == IsPressedBool && Time.timeScale != 0)
            {
                // At 6 per unscaled second the default pressingTime of 1 takes about 0.17 seconds
                // of holding.
                targetTimer += (Time.deltaTime * 6) / Time.timeScale;
            }
            // After this fires, sendOnce stops all further touch reading for this prompt.
            if (targetTimer > pressingTime)
            {
                foreach (var item in FadeObjs)
                {
                    item.SendMessage("Fade");
                }
                sendOnce = true;
            }
            else
            {
                // Both meshes get the same alpha, 0.4 plus the held fraction of 1.2.
                var alpha = targetTimer / 1.2f + 0.4f;
                var itemColor = ((MeshRenderer)meshRend).GetComponent<Renderer>().material.color;
                itemColor.a = (float)alpha;
                ((MeshRenderer)meshRend).GetComponent<Renderer>().material.color = (UnityEngine.Color)itemColor;
                var itemColor3 = targetTimer / 1.2f + 0.4f;
                var itemColor2 = ((MeshRenderer)meshRend2).GetComponent<Renderer>().material.color;
                itemColor2.a = (float)itemColor3;
                ((MeshRenderer)meshRend2).GetComponent<Renderer>().material.color = (UnityEngine.Color)itemColor2;
            }
        }
    }

    public virtual void Main()
    {
    }
}
