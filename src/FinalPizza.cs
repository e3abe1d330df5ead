/*
 * Component whose constructor, Start, Update and Main all have empty bodies.
 */
using System;
using UnityEngine;

[Serializable]
public class FinalPizza : MonoBehaviour
{
    public FinalPizza()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
