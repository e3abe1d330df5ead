/*
 * Shows the level preview picked by a one-based number, hides every other preview, then turns
 * shadeQuad on.
 */
using System;
using UnityEngine;

[Serializable]
public class meshPerLevel : MonoBehaviour
{
    public GameObject[] LevelPrevis;
    public GameObject shadeQuad;

    public virtual void CurrentNumber(float num)
    {
        var index = 0;
        var items = this.LevelPrevis;
        for (var length = items.Length; index < length; index++)
            if (items[index] == LevelPrevis[(int)(num - 1)])
                items[index].SetActive(true); else items[index].SetActive(false);
        shadeQuad.SetActive(true);
    }
    public virtual void Main()
    {
    }
}
