using System;
using UnityEngine;

[Serializable]
public class newsScroll : MonoBehaviour
{
    public GameObject texOne;
    public GameObject texTwo;

    public virtual void NameHere(string str)
    {
        texOne.SendMessage("NameHere", str);
        texTwo.SendMessage("NameHere", str);
    }
    /// <summary>
    /// Both texts drift left at 0.9 units per second and each wraps on its own, so the pair reads
    /// as a continuous ticker.
    /// </summary>
    public virtual void Update()
    {
        Vector3 local1;
        Vector3 local2;
        local1 = texOne.transform.localPosition;
        local1.x = texOne.transform.localPosition.x - (Time.deltaTime * 0.9f);
        texOne.transform.localPosition = local1;
        local2 = texTwo.transform.localPosition;
        local2.x = texTwo.transform.localPosition.x - (Time.deltaTime * 0.9f);
        texTwo.transform.localPosition = local2;
        // Once x reaches -17 the text jumps back to 11, a 28 unit loop that takes about 31 seconds
        // at this speed.
        if (!(texOne.transform.localPosition.x > -17))
        {
            local1 = texOne.transform.localPosition;
            local1.x = 11;
            texOne.transform.localPosition = local1;
        }
        if (!(texTwo.transform.localPosition.x > -17))
        {
            local2 = texTwo.transform.localPosition;
            local2.x = 11;
            texTwo.transform.localPosition = local2;
        }
    }
    public virtual void Main()
    {
    }
}
