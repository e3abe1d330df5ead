/*
 * Brake tutorial prompt. It counts up while a touch is held and brightens two meshes as the count
 * grows. Once the count passes pressingTime, it sends Fade to every FadeObjs entry a single time
 * and stops updating.
 */
using System;
using UnityEngine;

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
        if (!sendOnce)
        {
            int i = 0;
            // isPressed follows the last Began or Ended phase seen among this frame's touches, so
            // it stays true across frames while a finger rests.
            var touches = Input.touches;
            for (int len = touches.Length; i < len; i++)
            {
                var touch = touches[i];
                if (touch.phase == TouchPhase.Began)
                {
                    isPressed = true;
                }
                if (touch.phase == TouchPhase.Ended)
                {
                    isPressed = false;
                }
            }
            if (isPressed && Time.timeScale != 0)
            {
                // Dividing by timeScale keeps the count in unscaled time; with pressingTime 1,
                // about 1/6 second of holding is enough.
                targetTimer += (Time.deltaTime * 6) / Time.timeScale;
            }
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
                // Both meshes get the same alpha. It starts at 0.4 and rises with the count, to
                // about 1.23 (1/1.2 + 0.4) just before the fade at count 1.
                var alpha = targetTimer / 1.2f + 0.4f;
                var itemColor = meshRend.GetComponent<Renderer>().material.color;
                itemColor.a = alpha;
                meshRend.GetComponent<Renderer>().material.color = itemColor;
                var alpha2 = targetTimer / 1.2f + 0.4f;
                var itemColor2 = meshRend2.GetComponent<Renderer>().material.color;
                itemColor2.a = alpha2;
                meshRend2.GetComponent<Renderer>().material.color = itemColor2;
            }
        }
    }

    public virtual void Main()
    {
    }
}
