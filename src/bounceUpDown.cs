/*
 * Bobs this object's local height between min and max by easing toward a target and flipping the
 * target near each end.
 */
using System;
using UnityEngine;

[Serializable]
public class bounceUpDown : MonoBehaviour
{
	public bool goingUp;

	public float targY;

	public float min;

	public float max;

	public bounceUpDown()
	{
		this.min = 0.2f;
		this.max = 1.8f;
	}

	public virtual void Start()
	{
	}

	public virtual void FixedUpdate()
	{
		this.transform.localPosition = new Vector3(this.transform.localPosition.x, Mathf.Lerp(this.transform.localPosition.y, this.targY, Time.deltaTime * 5f), this.transform.localPosition.z);
		// Lerp never reaches its target, so the switch fires 0.2 short of it. With the defaults
		// that is below 0.4 when falling and above 1.6 when rising, and the first pass eases down
		// toward the initial target of 0.
		if (!(this.transform.localPosition.y >= this.min + 0.2f) && !this.goingUp)
		{
			this.Switch();
		}
		if (!(this.transform.localPosition.y <= this.max - 0.2f) && this.goingUp)
		{
			this.Switch();
		}
	}

	public virtual void Switch()
	{
		this.goingUp = !this.goingUp;
		if (!this.goingUp)
		{
			this.targY = this.min;
		}
		else
		{
			this.targY = this.max;
		}
	}

	public virtual void Main()
	{
	}
}
