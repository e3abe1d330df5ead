/*
 * Fade shows the renderer and starts a combined grow and fade-out that runs for fadeTime seconds
 * of real time. Each frame it enlarges the object while its x scale is under scaleFactor. It also
 * lowers the alpha of the renderer's material or, with multiMats, of every material cached from
 * MeshRed.
 */
using System;
using UnityEngine;

[Serializable]
public class animFade : MonoBehaviour
{
    public animFade()
    {
        fadeTime = 0.3f;
        scaleFactor = 1.3f;
    }

    public virtual void Start()
    {
        // Mats is filled only here, so multiMats must already be set at Start for the
        // multi-material path to have materials.
        if (multiMats)
        {
            Mats = MeshRed.materials;
        }
    }

    public virtual void Update()
    {
        if (isFading && Time.timeScale != 0)
        {
            // Dividing by timeScale keeps the fade in real time; while time is stopped the fade
            // waits.
            timerVar += Time.deltaTime / Time.timeScale;
            // Once timerVar passes fadeTime nothing more changes; the object keeps the scale and
            // alpha it reached.
            if (timerVar <= fadeTime)
            {
                if (transform.localScale.x < scaleFactor)
                {
                    Vector3 scale = transform.localScale;
                    // Each step is scaleFactor * timerVar / (fadeTime + 0.1) and grows over time:
                    // with defaults, at 0.2 s one frame adds 1.3 * 0.2 / 0.4 = 0.65.
                    scale.x = transform.localScale.x + (scaleFactor * (timerVar / (fadeTime + 0.1f)));
                    transform.localScale = scale;
                    if (isStretchedY)
                    {
                        scale = transform.localScale;
                        scale.y = transform.localScale.y + (scaleFactor * 2 * (timerVar / (fadeTime + 0.1f)));
                        transform.localScale = scale;
                    }
                    else
                    {
                        scale = transform.localScale;
                        scale.y = transform.localScale.y + (scaleFactor * (timerVar / (fadeTime + 0.1f)));
                        transform.localScale = scale;
                    }

                    scale = transform.localScale;
                    scale.z = transform.localScale.z + (scaleFactor * (timerVar / (fadeTime + 0.1f)));
                    transform.localScale = scale;
                }

                if (multiMats)
                {
                    int i = 0;
                    Material[] mats = Mats;
                    int count = mats.Length;
                    while (i < count)
                    {
                        Color color = mats[i].color;
                        // The alpha cut per frame is timerVar / fadeTime, applied on top of
                        // earlier cuts, so at 0.15 s with the default 0.3 a single frame removes
                        // 0.5.
                        color.a = mats[i].color.a - (timerVar / fadeTime);
                        mats[i].color = color;
                        i++;
                    }
                }
                else
                {
                    Color color = GetComponent<Renderer>().material.color;
                    color.a = GetComponent<Renderer>().material.color.a - (timerVar / fadeTime);
                    GetComponent<Renderer>().material.color = color;
                }
            }
        }
    }

    public virtual void Fade()
    {
        GetComponent<Renderer>().enabled = true;
        isFading = true;
    }

    public virtual void Main()
    {
    }

    public float fadeTime;

    public float scaleFactor;

    public bool isFading;

    public bool isStretchedY;

    public Material[] Mats;

    public bool multiMats;

    public SkinnedMeshRenderer MeshRed;

    private float timerVar;
}
