/*
 * Drives one blend shape of a skinned mesh toward a weight of 100. Flat, TooHard and TooSoft each
 * choose which shape index to push, and they switch on the per-frame smoothing in Update.
 */
using System;
using UnityEngine;

[Serializable]
public class animateShape : MonoBehaviour
{
	public SkinnedMeshRenderer meshObj;

	public float shapeNum;

	public float targetShape;

	public float shapeSpeed;

	public bool smashNow;

	public Animator aniMaster;

	public int shapeNumber;

	public animateShape()
	{
		this.targetShape = 100f;
		this.shapeSpeed = 3f;
	}

	public virtual void Update()
	{
		if (this.smashNow)
		{
			// Each frame closes a deltaTime*3 fraction of the remaining gap, so the weight nears
			// 100 without ever reaching it exactly, and nothing here switches the smoothing off
			// once it has started.
			this.shapeNum = Mathf.Lerp(this.meshObj.GetBlendShapeWeight(this.shapeNumber), this.targetShape, Time.deltaTime * this.shapeSpeed);
			this.meshObj.SetBlendShapeWeight(this.shapeNumber, this.shapeNum);
		}
	}

	public virtual void Flat()
	{
		this.smashNow = true;
		this.meshObj.SetBlendShapeWeight(2, 0f);
		// A roll above 0.5 picks shape 0 and anything else picks shape 1, which gives roughly even
		// odds.
		if (!(UnityEngine.Random.Range(0f, 1f) <= 0.5f))
		{
			this.shapeNumber = 0;
		}
		else
		{
			this.shapeNumber = 1;
		}
	}

	public virtual void TooHard()
	{
		this.meshObj.SetBlendShapeWeight(2, 0f);
		this.smashNow = true;
		this.shapeNumber = 3;
		this.aniMaster.SetBool("smash", true);
	}

	public virtual void TooSoft()
	{
		this.smashNow = true;
		this.shapeNumber = 2;
	}

	public virtual void Main()
	{
	}
}
