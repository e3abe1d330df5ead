/*
 * On Start, marks every entry in trails as unlocked by setting "isUnlocked" on its parent's
 * Animator and giving it greenMat; each entry needs a parent with an Animator and its own
 * Renderer.
 */
using System;
using UnityEngine;

[Serializable]
public class SetTrailUnlocked : MonoBehaviour
{
    public virtual void Start()
    {
        int i = 0;
        GameObject[] trailObjects = trails;
        int count = trailObjects.Length;
        while (i < count)
        {
            Animator animator = trailObjects[i].transform.parent.GetComponent<Animator>();
            animator.SetBool("isUnlocked", true);
            trailObjects[i].GetComponent<Renderer>().material = greenMat;
            i++;
        }
    }

    public virtual void Main()
    {
    }

    public GameObject[] trails;

    public Material greenMat;
}
