/*
 * Swaps this icon's texture for an upgrade and pulses the parent Animator's redo flag for 0.03
 * seconds. setEmptyFull makes Reset show the current texture, and reSetEmptyEmpty restores the
 * texture captured in Start.
 */
using System;
using UnityEngine;

[Serializable]
public class IconSwapTex : MonoBehaviour
{
    public Texture emptyTex;
    public Texture currentTex;
    public Animator aniMaster;
    public Texture trueEmpty;

    public virtual void Start()
    {
        // Must run before any setEmptyFull call, or trueEmpty would capture the replaced texture.
        trueEmpty = emptyTex;
    }

    public virtual System.Collections.IEnumerator NewTex(Texture UpgTexture)
    {
        currentTex = UpgTexture;
        GetComponent<Renderer>().material.mainTexture = currentTex;
        aniMaster = transform.parent.GetComponent<Animator>();
        aniMaster.SetBool("redo", true);
        yield return new WaitForSeconds(0.03f);
        aniMaster.SetBool("redo", false);
    }

    public virtual void Reset()
    {
        GetComponent<Renderer>().material.mainTexture = emptyTex;
    }

    public virtual void setEmptyFull()
    {
        emptyTex = currentTex;
    }

    public virtual void reSetEmptyEmpty()
    {
        emptyTex = trueEmpty;
        GetComponent<Renderer>().material.mainTexture = emptyTex;
    }

    public virtual void Main()
    {
    }
}
