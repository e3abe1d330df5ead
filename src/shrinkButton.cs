/*
 * Shrink sets the animator's "Shrink" flag and disables the parent's collider so it stops taking
 * hits, then after 0.25 s hides textObj and check.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class shrinkButton : MonoBehaviour
{
    public virtual IEnumerator Shrink()
    {
        aniMaster.SetBool("Shrink", true);
        transform.parent.gameObject.GetComponent<Collider>().enabled = false;
        yield return new WaitForSeconds(0.25f);
        textObj.SetActive(false);
        check.SetActive(false);
    }

    public virtual void Main()
    {
    }

    public Animator aniMaster;

    public GameObject textObj;

    public GameObject check;
}
