using System;
using UnityEngine;

/// <summary>
/// Full-screen fade: fades in from opaque or out to opaque depending on isFadein, while isActive is
/// set.
/// </summary>
[Serializable]
public class FadeBlack : MonoBehaviour
{
    public MeshRenderer mesRend;
    public float matAlpha;
    public bool isFadein;
    public bool isActive;
    public float fadeSpeed;

    public FadeBlack()
    {
        isFadein = true;
        isActive = true;
        fadeSpeed = 0.7f;
    }

    public virtual void Start()
    {
        var FadeInSet = true;
        float mAlpha;
        Color newColor;
        float mAlpha2;
        Color newColor3;
        // Start snaps alpha to the fade's starting end so the first frame does not flash.
        if (isFadein == FadeInSet)
        {
            matAlpha = 1;
            mAlpha = matAlpha;
            newColor = ((Renderer)mesRend).material.color;
            newColor.a = mAlpha;
            ((Renderer)mesRend).material.color = (UnityEngine.Color)newColor;
        }
        else
        {
            matAlpha = 0;
            mAlpha2 = matAlpha;
            newColor3 = ((Renderer)mesRend).material.color;
            newColor3.a = mAlpha2;
            ((Renderer)mesRend).material.color = (UnityEngine.Color)newColor3;
        }
    }

    /// <summary>
    /// matAlpha is never clamped, so it keeps moving past 0 or 1 for as long as isActive stays set.
    /// </summary>
    public virtual void Update()
    {
        var FadeInSet = true;
        if (isActive == FadeInSet)
        {
            float mAlpha;
            Color newColor;
            float mAlpha2;
            Color newColor3;
            if (isFadein == FadeInSet)
            {
                // At fadeSpeed 0.7 a fade from 1 to 0 takes about 1.4 seconds; this uses scaled
                // time, so it stops while paused.
                matAlpha -= Time.deltaTime * fadeSpeed;
                mAlpha = matAlpha;
                newColor = ((Renderer)mesRend).material.color;
                newColor.a = mAlpha;
                ((Renderer)mesRend).material.color = (UnityEngine.Color)newColor;
            }
            else
            {
                matAlpha += Time.deltaTime * fadeSpeed;
                mAlpha2 = matAlpha;
                newColor3 = ((Renderer)mesRend).material.color;
                newColor3.a = mAlpha2;
                ((Renderer)mesRend).material.color = (UnityEngine.Color)newColor3;
            }
        }
    }

    /// <summary>
    /// Fade and Dead both only set isActive; the direction stays whatever isFadein holds.
    /// </summary>
    public virtual void Fade()
    {
        isActive = true;
    }

    public virtual void Dead()
    {
        isActive = true;
    }

    public virtual void Main()
    {
    }
}
