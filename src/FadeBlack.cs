/*
 * Moves a mesh's material alpha each frame while isActive: down from 1 when isFadein, up from 0
 * otherwise, at fadeSpeed per second. Start sets the starting alpha. Fade and Dead only set
 * isActive.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeBlack : MonoBehaviour
{
    public MeshRenderer mesRend;
    public float matAlpha;
    public bool isFadein;
    public bool isActive;
    /// <summary>
    /// Alpha units per second; at 0.7, a full fade between 1 and 0 takes about 1.4 seconds.
    /// </summary>
    public float fadeSpeed;

    public FadeBlack()
    {
        isFadein = true;
        isActive = true;
        fadeSpeed = 0.7f;
    }

    public virtual void Start()
    {
        if (isFadein)
        {
            matAlpha = 1;
            Color newColor = mesRend.material.color;
            newColor.a = matAlpha;
            mesRend.material.color = newColor;
        }
        else
        {
            matAlpha = 0;
            Color newColor = mesRend.material.color;
            newColor.a = matAlpha;
            mesRend.material.color = newColor;
        }
    }

    public virtual void Update()
    {
        if (isActive)
        {
            if (isFadein)
            {
                // matAlpha keeps its own running value, so the material's alpha is overwritten
                // each frame rather than read back.
                matAlpha -= Time.deltaTime * fadeSpeed;
                Color newColor = mesRend.material.color;
                newColor.a = matAlpha;
                mesRend.material.color = newColor;
            }
            else
            {
                matAlpha += Time.deltaTime * fadeSpeed;
                Color newColor = mesRend.material.color;
                newColor.a = matAlpha;
                mesRend.material.color = newColor;
            }
        }
    }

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
