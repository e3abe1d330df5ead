/*
 * Draws a SteerTouch marker under this object at each current touch, placing it with the same
 * pixel-to-local mapping as the sliders, scaled by minmaX.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;

[Serializable]
public class TouchVisualizer : MonoBehaviour
{
    public virtual void Start()
    {
        // Screen size is cached once, so the mapping in Update keeps the size from Start.
        screenX = Screen.width;
        screenY = Screen.height;
    }

    /// <summary>
    /// A new marker is made for every touch on every frame and kept in TouchObjects until the next
    /// frame destroys it; stationary or ended touches just hide theirs.
    /// </summary>
    public virtual void Update()
    {
        int i = 0;
        Touch[] touches = Input.touches;
        int count = touches.Length;
        // Object.Destroy takes effect at the end of the frame, so old markers vanish after the new
        // ones are created.
        foreach (GameObject old in TouchObjects)
        {
            Object.Destroy(old);
        }
        TouchObjects = new GameObject[count];
        while (i < count)
        {
            GameObject marker =
                (GameObject)Object.Instantiate(SteerTouch, transform.position, transform.rotation);
            TouchObjects[i] = marker;
            marker.transform.parent = this.gameObject.transform;
            // With minmaX 3, a touch at the screen centre maps to 0, 0 and the screen edges to -3
            // and 3.
            touchPositionX = ((touches[i].position.x / screenX * minmaX) - (minmaX / 2)) * 2;
            touchPositionY = ((touches[i].position.y / screenY * minmaX) - (minmaX / 2)) * 2;
            Vector3 markerPos = marker.transform.localPosition;
            markerPos.x = touchPositionX;
            marker.transform.localPosition = markerPos;
            markerPos = marker.transform.localPosition;
            markerPos.y = touchPositionY;
            marker.transform.localPosition = markerPos;
            // Hidden markers still take a slot in TouchObjects, so they are destroyed next frame
            // like the rest.
            if (touches[i].phase == TouchPhase.Stationary || touches[i].phase == TouchPhase.Ended)
            {
                marker.SetActive(false);
            }

            i++;
        }
    }

    public virtual void Main()
    {
    }

    public float touchPositionX;

    public float touchPositionY;

    public float minmaX;

    public float screenX;

    public float screenY;

    public GameObject SteerTouch;

    public GameObject BrakeTouch;

    public GameObject[] TouchObjects;
}
