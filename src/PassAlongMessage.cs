/*
 * Sends a message name with no argument to each non-null entry in sendees; nothing is sent when
 * the array itself is null.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class PassAlongMessage : MonoBehaviour
{
    public virtual void Send(string message)
    {
        if (!RuntimeServices.EqualityOperator(sendees, null))
        {
            int i = 0;
            GameObject[] targets = sendees;
            int count = targets.Length;
            while (i < count)
            {
                if (targets[i] != null)
                {
                    targets[i].SendMessage(message);
                }

                i++;
            }
        }
    }

    public virtual void Main()
    {
    }

    public GameObject[] sendees;
}
