/*
 * Moves two text objects left at 0.9 units per second and wraps each one back to x = 11 after it
 * passes -17, so they loop like a ticker. NameHere sends the same string to both objects.
 */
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
    public virtual void Update()
    {
        Vector3 posOne;
        Vector3 posTwo;
        posOne = texOne.transform.localPosition;
        // Scaling by deltaTime keeps the speed the same at any frame rate; crossing the 28-unit
        // span takes about 31 seconds.
        posOne.x = texOne.transform.localPosition.x - (Time.deltaTime * 0.9f);
        texOne.transform.localPosition = posOne;
        posTwo = texTwo.transform.localPosition;
        posTwo.x = texTwo.transform.localPosition.x - (Time.deltaTime * 0.9f);
        texTwo.transform.localPosition = posTwo;
        // The negated test also wraps at exactly -17. Each object wraps on its own, so the gap
        // between the two is kept.
        if (!(texOne.transform.localPosition.x > -17))
        {
            posOne = texOne.transform.localPosition;
            posOne.x = 11;
            texOne.transform.localPosition = posOne;
        }
        if (!(texTwo.transform.localPosition.x > -17))
        {
            posTwo = texTwo.transform.localPosition;
            posTwo.x = 11;
            texTwo.transform.localPosition = posTwo;
        }
    }
    public virtual void Main()
    {
    }
}
