/*
 * Once lo is set, drops the object 0.02 local units per frame and later destroys it.
 */
using System;
using UnityEngine;

[Serializable]
public class animDown : MonoBehaviour
{
    public animDown()
    {
        length = 2.4f;
    }

    public virtual void Update()
    {
        // elapsed counts even while lo is false, so setting lo after length has passed destroys
        // the object at its next Update.
        elapsed += Time.deltaTime;
        if (lo)
        {
            Vector3 pos = transform.localPosition;
            pos.y = transform.localPosition.y - 0.02f;
            transform.localPosition = pos;
            if (length < elapsed)
            {
                Destroy(gameObject);
            }
        }
    }

    public virtual void Main()
    {
    }

    public bool lo;

    public float length;

    private float elapsed;
}
