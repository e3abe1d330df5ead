/*
 * Small Unity behaviours that talk to other GameObjects mostly by SendMessage, so receivers are
 * matched by method name rather than by type. Enemies lose health on tagged collisions, and at
 * zero they notify a manager, send a tip to the object tagged "TipTracker" and deactivate. Other
 * components move a transform back and forth, show renderers or objects after a delay, toggle UI
 * layers and push a cached name, keep facing a tagged object, and switch between three quality
 * tiers. Two enums list AI states with fixed integer values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public partial class shakecam : MonoBehaviour
{
	/// <summary>
	/// Its localPosition is read as the far end of the movement, in the same local space as this
	/// transform.
	/// </summary>
	public Transform PositionObj;

	public float MoveSpeed;

	public bool canStart;

	private Vector3 OrigPos;

	private Vector3 TargPos;

	public shakecam()
	{
		MoveSpeed = 8f;
	}

	public virtual void Start()
	{
		// The home position is captured here, so this transform's localPosition at Start is where
		// each swing returns.
		OrigPos = transform.localPosition;
		TargPos = PositionObj.localPosition;
	}

	public virtual void Dead()
	{
		canStart = true;
	}

	public virtual void Update()
	{
		if (canStart)
		{
			// Once Dead sets canStart, the transform lerps toward TargPos until it is within
			// sqrt(0.05), about 0.22 units. Then the target flips between home and PositionObj, so
			// the motion repeats for as long as canStart stays true. With MoveSpeed 8 at 60 fps,
			// each frame covers about 13% of the remaining distance.
			if (!(Vector3.SqrMagnitude(transform.localPosition - TargPos) <= 0.05f))
			{
				transform.localPosition = Vector3.Lerp(transform.localPosition, TargPos, Time.deltaTime * MoveSpeed);
			}
			else if (TargPos != OrigPos)
			{
				TargPos = OrigPos;
			}
			else
			{
				// PositionObj is read again on each cycle, so any movement of it changes the next
				// target.
				TargPos = PositionObj.localPosition;
			}
		}
	}

	public virtual void Main()
	{
	}
}

[Serializable]
public partial class simpleBigEnemy : MonoBehaviour
{
	public GameObject MenuMan;

	private float TipAmt;

	public bool isMoving;

	public AudioSource hitAudiyo;

	public float hp;

	public GameObject[] explo;

	public Transform deParObj;

	public GameObject suvManager;

	public Animator animatable;

	public bool ImFaster;

	public GameObject deActiveThis;

	public simpleBigEnemy()
	{
		// TipAmt is the amount sent with "Tip" when this enemy dies.
		TipAmt = 30f;
		isMoving = true;
		hp = 50f;
	}

	public virtual void Start()
	{
		if (MenuMan == null)
		{
			MenuMan = GameObject.FindGameObjectWithTag("TipTracker");
		}
		if (ImFaster)
		{
			// suvManager must already be assigned at Start when ImFaster is set.
			suvManager.SendMessage("fastone", gameObject);
		}
	}

	public virtual void OnCollisionEnter(Collision col)
	{
		// Projectile or Player contacts cost 10 and HighDamage costs 40, so the default 50 hp
		// lasts five light hits.
		if (col.collider.tag == "Projectile" || col.collider.tag == "Player")
		{
			TakeDamage(10f);
		}
		if (col.collider.tag == "HighDamage")
		{
			TakeDamage(40f);
		}
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		// Triggers add Lava at 100, which removes the full default hp in one contact.
		if (col.tag == "Projectile" || col.collider.tag == "Player")
		{
			TakeDamage(10f);
		}
		if (col.collider.tag == "HighDamage")
		{
			TakeDamage(40f);
		}
		if (col.collider.tag == "Lava")
		{
			TakeDamage(100f);
		}
	}

	public virtual void TakeDamage(float amt)
	{
		hp -= amt;
		// The negated test also treats NaN as dead. From 50 hp, five hits of 10 reach 0 and call
		// Stopall.
		if (!(hp > 0f))
		{
			Stopall();
		}
	}

	public virtual void AnimMaybe()
	{
		if (animatable != null)
		{
			animatable.SetBool("isMoving", true);
		}
	}

	public virtual void Stopall()
	{
		suvManager.SendMessage("LeaveMeBe", gameObject);
		// Without an Animator, explo needs at least two entries.
		if (animatable == null)
		{
			explo[0].SetActive(true);
			explo[1].SetActive(true);
		}
		else
		{
			animatable.SetBool("isDead", true);
		}
		if (deActiveThis != null)
		{
			deActiveThis.SendMessage("GarageKillPlease");
			deActiveThis.SetActive(false);
		}
		MenuMan.SendMessage("Tip", TipAmt);
		hitAudiyo.Play();
		// deParObj is detached before this object deactivates, so deParObj stays active instead of
		// being hidden along with its parent.
		deParObj.parent = null;
		gameObject.SetActive(false);
	}

	public virtual void Main()
	{
	}
}

[Serializable]
public partial class suvHp : MonoBehaviour
{
	public float health;

	public Transform[] pieces;

	public GameObject MenuMan;

	public suvHp()
	{
		health = 50f;
	}

	public virtual void Start()
	{
		MenuMan = GameObject.FindGameObjectWithTag("TipTracker");
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Projectile")
		{
			SubtractHP(10f);
		}
	}

	public virtual void SubtractHP(float num)
	{
		health -= num;
		// From the default 50, five projectile triggers of 10 bring health to 0.
		if (!(health > 0f))
		{
			DieNow();
		}
	}

	public virtual void DieNow()
	{
		// Each piece is unparented so it stays active in the scene after this object is
		// deactivated.
		foreach (Transform piece in pieces)
		{
			piece.transform.parent = null;
		}
		MenuMan.SendMessage("Tip", 30);
		gameObject.SetActive(false);
	}

	public virtual void Main()
	{
	}
}

[Serializable]
public partial class timerMeshEnable : MonoBehaviour
{
	public float timer;

	public float timeWait;

	public float activeTime;

	public SkinnedMeshRenderer[] enablees;

	public timerMeshEnable()
	{
		timeWait = 15f;
		activeTime = 3f;
	}

	public virtual void Update()
	{
		// Once timer reaches timeWait (15 s by default), Update starts EnableTemp, which shows the
		// renderers for activeTime seconds and then deactivates the object.
		timer += Time.deltaTime;
		if (!(timer < timeWait))
		{
			StartCoroutine(EnableTemp(activeTime));
		}
	}

	public virtual IEnumerator EnableTemp(float num)
	{
		foreach (SkinnedMeshRenderer skinnedMeshRenderer in enablees)
		{
			skinnedMeshRenderer.enabled = true;
		}
		yield return new WaitForSeconds(num);
		foreach (SkinnedMeshRenderer skinnedMeshRenderer in enablees)
		{
			skinnedMeshRenderer.enabled = false;
		}
		gameObject.SetActive(false);
	}

	public virtual void Main()
	{
	}
}

[Serializable]
public partial class tipMad : MonoBehaviour
{
	public virtual void Tip(float tip)
	{
	}

	public virtual void Main()
	{
	}
}

[Serializable]
public partial class toggleVisibility : MonoBehaviour
{
	public bool isVisible;

	public GameObject allLayers;

	public GameObject textObj;

	/// <summary>
	/// The latest name is cached so Toggle can push it to textObj whenever the layers are shown.
	/// </summary>
	public string curText;

	public GameObject togButt;

	public virtual void On()
	{
		togButt.SetActive(true);
	}

	public virtual void Off()
	{
		togButt.SetActive(false);
		allLayers.SetActive(false);
		isVisible = false;
	}

	public virtual void Toggle()
	{
		if (!isVisible)
		{
			allLayers.SetActive(true);
			isVisible = true;
			textObj.SendMessage("NameHere", curText);
		}
		else
		{
			allLayers.SetActive(false);
			isVisible = false;
		}
	}

	public virtual void NameHere(string textstuff)
	{
		// The text is always stored but only forwarded while visible; a hidden panel receives it
		// on its next Toggle.
		curText = textstuff;
		if (isVisible)
		{
			textObj.SendMessage("NameHere", textstuff);
		}
	}

	public virtual void Main()
	{
	}
}

[Serializable]
public partial class tracktoVictory : MonoBehaviour
{
	public Transform target;

	public virtual void Start()
	{
		// Start needs an object tagged "bosstrackto" to exist. Update's null check skips LookAt if
		// that target is later destroyed.
		target = GameObject.FindGameObjectWithTag("bosstrackto").transform;
	}

	public virtual void Update()
	{
		if (target != null)
		{
			transform.LookAt(target);
		}
	}

	public virtual void Main()
	{
	}
}

[Serializable]
public partial class visibleSwap : MonoBehaviour
{
	public float timeWait;

	public GameObject[] turnVisible;

	public GameObject[] turnInvisible;

	public bool noInvis;

	/// <summary>
	/// Start runs as a coroutine, so vibi runs once, timeWait seconds after the component starts.
	/// </summary>
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(timeWait);
		vibi();
	}

	public virtual void vibi()
	{
		foreach (GameObject shown in turnVisible)
		{
			shown.SetActive(true);
		}
		// The turnInvisible objects are hidden unless noInvis is true.
		if (!noInvis)
		{
			foreach (GameObject hidden in turnInvisible)
			{
				hidden.SetActive(false);
			}
		}
	}

	public virtual void Main()
	{
	}
}

[Serializable]
public partial class qualityManager : MonoBehaviour
{
	public GameObject low;

	public GameObject med;

	public GameObject high;

	public GameObject menuGuy;

	/// <summary>
	/// Exact comparisons mean only 0, 1 or 2 change the tier; any other value leaves all three
	/// objects as they are.
	/// </summary>
	public virtual void thisNum(float num)
	{
		if (num == 0f)
		{
			low.SetActive(true);
			med.SetActive(false);
			high.SetActive(false);
		}
		if (num == 1f)
		{
			low.SetActive(false);
			med.SetActive(true);
			high.SetActive(false);
		}
		if (num == 2f)
		{
			low.SetActive(false);
			med.SetActive(false);
			high.SetActive(true);
		}
	}

	/// <summary>
	/// The chosen index is reported to menuGuy as a number, with the same 0/1/2 meaning that thisNum
	/// reads, and stored on the GameController, which saves it.
	/// </summary>
	public virtual void LowSet()
	{
		menuGuy.SendMessage("ThisQuality", (object)0f);
		GameObject.FindGameObjectWithTag("GameController").SendMessage("StoreQuality", (object)0f);
		low.SetActive(true);
		med.SetActive(false);
		high.SetActive(false);
	}

	/// <summary>
	/// This is the same sequence as LowSet with index 1: report it, store it, then show only med.
	/// </summary>
	public virtual void MedSet()
	{
		menuGuy.SendMessage("ThisQuality", 1);
		GameObject.FindGameObjectWithTag("GameController").SendMessage("StoreQuality", 1);
		low.SetActive(false);
		med.SetActive(true);
		high.SetActive(false);
	}

	/// <summary>
	/// This is the same sequence with index 2, showing only high.
	/// </summary>
	public virtual void HighSet()
	{
		menuGuy.SendMessage("ThisQuality", 2);
		GameObject.FindGameObjectWithTag("GameController").SendMessage("StoreQuality", 2);
		low.SetActive(false);
		med.SetActive(false);
		high.SetActive(true);
	}

	public virtual void Main()
	{
	}
}

/// <summary>
/// Explicit values fix the integer each state has when it is cast or serialized.
/// </summary>
[Serializable]
public enum aiState
{
	idle = 0,
	walking = 1,
	turning = 2,
	vulnerable = 3,
	angry = 4,
	dead = 5
}

/// <summary>
/// Numbering here restarts at 0 and is independent of aiState, so equal numbers in the two enums
/// mean different states.
/// </summary>
[Serializable]
public enum caiState
{
	patrol = 0,
	chasing = 1,
	strafe = 2,
	dead = 3
}
