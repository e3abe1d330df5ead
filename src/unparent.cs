/*
 * Waits one second after the component starts, then reparents each transform in unparentThese
 * under toThis.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class unparent : MonoBehaviour
{
	public Transform[] unparentThese;

	public Transform toThis;

	public unparent()
	{
	}

	public virtual System.Collections.IEnumerator Start()
	{
		yield return new WaitForSeconds(1f);
		UnityEngine.Debug.Log("wtf why");
		unParr();
	}

	public virtual void unParr()
	{
		int i = 0;
		for (int count = unparentThese.Length; i < count; i++)
		{
			// Setting parent keeps each transform's world position; if toThis is left null, each
			// transform becomes a scene root.
			unparentThese[i].parent = toThis;
		}
	}

	public virtual void Main()
	{
	}
}
