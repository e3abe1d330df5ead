/*
 * On start, sends CheckMoney with this object to the object tagged GameController.
 */
using System;
using UnityEngine;

[Serializable]
public class AskforMoney : MonoBehaviour
{
    public virtual void Start()
    {
        GameObject.FindGameObjectWithTag("GameController").SendMessage("CheckMoney", gameObject);
    }

    public virtual void Main()
    {
    }
}
