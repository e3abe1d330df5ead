using System;
using UnityEngine;

/// <summary>
/// Carried by a text object: the string or the number sent to it becomes its TextMesh's text.
/// </summary>
[Serializable]
public class TextHere : MonoBehaviour
{
    public virtual void NameHere(string str)
    {
        GetComponent<TextMesh>().text = str;
    }

    public virtual void NumberHere(float num)
    {
        GetComponent<TextMesh>().text = num.ToString();
    }

    public virtual void Main()
    {
    }
}
