/*
 * Changes the alpha of a MeshRenderer's first material every frame, down when fadeIn is false and
 * up when true, by 0.1 × fSpeed per second; with willWait, Start holds it still for two seconds
 * and then BegFadeOut sets speed 11, about 1.1 alpha per second.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FadeMat : MonoBehaviour
{
    public MeshRenderer fadeMeshRen;

    public Material fadMat;

    public float fSpeed;

    public bool fadeIn;

    public bool willWait;

    public FadeMat()
    {
        fSpeed = 0.1f;
    }

    public virtual IEnumerator Start()
    {
        // Renderer.materials gives this renderer its own material instances.
        fadMat = fadeMeshRen.materials[0];
        if (willWait)
        {
            fSpeed = 0;
            yield return new WaitForSeconds(2);
            BegFadeOut();
        }
    }

    public virtual void BegFadeOut()
    {
        fSpeed = 11;
    }

    public virtual void Update()
    {
        if (fadeIn == false)
        {
            float alpha = fadMat.color.a - 0.1f * fSpeed * Time.deltaTime;
            Color colorHolder = fadMat.color;
            colorHolder.a = alpha;
            fadMat.color = colorHolder;
        }
        else
        {
            float alpha = fadMat.color.a + 0.1f * fSpeed * Time.deltaTime;
            Color colorHolder = fadMat.color;
            colorHolder.a = alpha;
            fadMat.color = colorHolder;
        }
    }

    public virtual void Main()
    {
    }
}
