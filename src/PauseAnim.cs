/*
 * Plays a pop-in animation for every object in PauseElements. Start and Reset shrink them to 0.05
 * and record excessTime. Update grows each one while its x scale is at most MaxScale, then brakes
 * scaleUpfactor below -0.15 so elements shrink back slightly. It then lets the factor climb back
 * to zero, snaps all elements to MaxScale and clears isReady. Timing comes from
 * Time.realtimeSinceStartup, which Time.timeScale does not affect.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseAnim : MonoBehaviour
{
    public PauseAnim()
    {
        scaleUpfactor = 0.5f;
        MaxScale = 0.9f;
        UpperBound = 1.1f;
        LowerBound = 0.7f;
        isReady = true;
    }

    public virtual void Start()
    {
        int i = 0;
        GameObject[] elements = PauseElements;
        int count = elements.Length;
        while (i < count)
        {
            if (elements[i] != null)
            {
                elements[i].transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
            }

            i++;
        }

        // excessTime is a fixed start point, and Update multiplies the total time since it rather
        // than the frame time, so each frame's step keeps growing. At 0.2 s with factor 0.5, an
        // axis gains 0.1 in that frame.
        excessTime = Time.realtimeSinceStartup;
    }

    public virtual void Reset()
    {
        int i = 0;
        GameObject[] elements = PauseElements;
        int count = elements.Length;
        while (i < count)
        {
            if (elements[i] != null)
            {
                elements[i].transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
            }

            i++;
        }

        // Reset also restores the phase fields, so it can replay the animation after Update has
        // cleared isReady.
        scaleUpfactor = 0.5f;
        excessTime = Time.realtimeSinceStartup;
        isReady = true;
        canRest = false;
    }

    public virtual void Update()
    {
        if (isReady)
        {
            int i = 0;
            GameObject[] pauseElements = PauseElements;
            int count = pauseElements.Length;
            while (i < count)
            {
                if (pauseElements[i] != null)
                {
                    Transform element = pauseElements[i].transform;
                    if (element.localScale.x <= MaxScale)
                    {
                        Vector3 scale = element.localScale;
                        scale.x = element.localScale.x + (Time.realtimeSinceStartup - excessTime) * scaleUpfactor;
                        element.localScale = scale;
                        scale = element.localScale;
                        scale.y = element.localScale.y + (Time.realtimeSinceStartup - excessTime) * scaleUpfactor;
                        element.localScale = scale;
                        scale = element.localScale;
                        scale.z = element.localScale.z + (Time.realtimeSinceStartup - excessTime) * scaleUpfactor;
                        element.localScale = scale;
                    }

                    if (element.localScale.x > MaxScale)
                    {
                        Vector3 clamped = element.localScale;
                        clamped.x = MaxScale;
                        clamped.y = MaxScale;
                        clamped.z = MaxScale;
                        element.localScale = clamped;
                    }

                    if (!canRest)
                    {
                        // Braking starts at MaxScale / 1.3, about 0.69 with the default 0.9. It
                        // runs once per element per frame, so with three elements the shared
                        // factor falls three times as fast.
                        if (element.localScale.x >= MaxScale / 1.3f)
                        {
                            scaleUpfactor -= (Time.realtimeSinceStartup - excessTime) * 0.3f;
                        }

                        // A negative factor makes the growth step above subtract, so elements
                        // still at or below MaxScale shrink during this phase.
                        if (scaleUpfactor <= -0.15f)
                        {
                            canRest = true;
                        }
                    }
                    else if (scaleUpfactor <= 0)
                    {
                        // In the rest phase the factor rises back toward zero; the first frame it
                        // is above zero ends the animation in the branch below.
                        scaleUpfactor += (Time.realtimeSinceStartup - excessTime) * 0.1f;
                    }
                    else
                    {
                        scaleUpfactor = 0;
                        isReady = false;
                        int j = 0;
                        GameObject[] allElements = PauseElements;
                        int allCount = allElements.Length;
                        while (j < allCount)
                        {
                            if (allElements[j] != null)
                            {
                                Vector3 finalScale = allElements[j].transform.localScale;
                                finalScale.x = MaxScale;
                                finalScale.y = MaxScale;
                                finalScale.z = MaxScale;
                                allElements[j].transform.localScale = finalScale;
                            }

                            j++;
                        }
                    }
                }

                i++;
            }
        }
    }

    public virtual void Main()
    {
    }

    public GameObject[] PauseElements;

    public float scaleUpfactor;

    public float MaxScale;

    public float excessTime;

    public float UpperBound;

    public float LowerBound;

    public bool canRest;

    public bool isReady;
}
