/*
 * Runs the end-of-delivery results screen. After a one-second wait it slides a splash and a black
 * bar in and out, reveals bronze, silver and gold boxes, and spawns one floating text per
 * extrapoints entry. It then sums those points into a medal and tip, stacks the boxes, adds the
 * tip to the cash shown and saves. On a boss level it skips all of this and only reports a medal
 * of 1. Cash, medal and pizza values arrive through NumberHere, MedalCheck and ThisMuchPizza, and
 * SlotOne to SlotFive fill the point entries. The coroutines run as a chain: Update starts
 * TippingTime, which starts MedalTime, which starts FinalizeCashing.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class extrapoints
{
	public string txt;

	public float num;

	public extrapoints()
	{
		this.txt = "Awesome kick flip : ";
		this.num = 40f;
	}
}

[Serializable]
public class deliveredMenu : MonoBehaviour
{
	public bool isBossLevel;

	public string thisLevelString;

	public float medalWon;

	public float finalTip;

	public GameObject TipTextObj;

	public GameObject finalCash;

	public GameObject toOffice;

	public GameObject Restart;

	public float currentCash;

	public GameObject GameManager;

	public Animator bronzeAnim;

	public Animator silverAnim;

	public Animator goldAnim;

	public Transform delivSplash;

	public Transform blackbar;

	public bool slideIn;

	public bool isSlid;

	public bool stackBoxes;

	public bool slidingOver;

	public int ptVisCounter;

	public GameObject prefabTxt;

	public Transform pointSpawn;

	public extrapoints[] txtpointlist;

	public int finalPizzas;

	public GameObject loadOverlay;

	public GameObject BossLookCam;

	/// <summary>
	/// Stack slots run from bottom to top, with Pos1 lowest and Pos3 highest, and the medal won
	/// always ends at Pos3.
	/// </summary>
	private Vector3 Pos1;

	private Vector3 Pos2;

	private Vector3 Pos3;

	private Vector3 Rot1;

	private Vector3 Rot2;

	private Vector3 Rot3;

	private Vector3 bronzePos;

	private Vector3 bronzeRot;

	private Vector3 silverPos;

	private Vector3 silverRot;

	private Vector3 goldPos;

	private Vector3 goldRot;

	public deliveredMenu()
	{
		this.thisLevelString = "StoreTowerOne";
		this.medalWon = 1f;
		this.Pos1 = new Vector3(0f, -2.93f, 2f);
		this.Pos2 = new Vector3(0f, -2.65f, 1.7f);
		this.Pos3 = new Vector3(0f, -2.3f, 1.5f);
		this.Rot1 = new Vector3(31.3f, 196.4f, 6.4f);
		this.Rot2 = new Vector3(28.6f, 185.2f, 354.6f);
		this.Rot3 = new Vector3(13.4f, 203f, 0.61f);
	}

	public virtual IEnumerator Start()
	{
		this.GameManager = GameObject.FindGameObjectWithTag("GameController");
		yield return new WaitForSeconds(1f);
		// Boss levels skip the splash, the point tally and the cash steps and go straight to
		// saving the medal.
		if (!this.isBossLevel)
		{
			this.SplashNow();
			this.GameManager.SendMessage("CheckMoney", this.gameObject);
			this.GameManager.SendMessage("CheckMedal", this.gameObject);
			this.GameManager.SendMessage("TimeScaleSet", 1);
		}
		else
		{
			this.SendInfo();
		}
	}

	/// <summary>
	/// The slot setters write entries 0 to 4 of txtpointlist, so the list needs at least five
	/// entries. Taken together, their caps allow at most 1700 points. Here the value is rounded,
	/// then scaled by 30 and capped at 250: 5 gives 150, and 9 gives 270, capped to 250.
	/// </summary>
	public virtual void SlotOne(float number)
	{
		this.txtpointlist[0].num = Mathf.Clamp(Mathf.Round(number) * 30f, 0f, 250f);
	}

	public virtual void SlotTwo(float number)
	{
		// Subtracts 200 and clamps to -50..500: 300 gives 100, and 100 gives -100, raised to -50.
		this.txtpointlist[1].num = Mathf.Clamp(number - 200f, -50f, 500f);
	}

	public virtual void SlotThree(float number)
	{
		// Scales by 250 and subtracts 100: 0.8 gives 100, 2 gives 400, capped at 250, and 0 gives
		// -100.
		this.txtpointlist[2].num = Mathf.Clamp(Mathf.Round(number * 250f - 100f), -100f, 250f);
	}

	public virtual void SlotFour(float number)
	{
		// Works out to 50 - 135*number, floored at -50: 0 gives 50, and 1 gives -85, raised to
		// -50.
		this.txtpointlist[3].num = Mathf.Clamp(250f - number * 135f - 200f, -50f, 250f);
	}

	public virtual void SlotFive(float number)
	{
		// Gives 225 per unit minus 450: 3 gives 225, 1 gives -225, raised to -100, and 4 or more
		// reaches the 450 cap.
		this.txtpointlist[4].num = Mathf.Clamp(number * 225f - 450f, -100f, 450f);
	}

	public virtual void MedalCheck(float num)
	{
		// The amounts 250, 500 and 850 match the bronze, silver and gold tips, and any other value
		// leaves currentCash unchanged. NumberHere overwrites currentCash, so a NumberHere
		// arriving after this would undo the deduction.
		if (num == 1f)
		{
			this.currentCash -= 250f;
		}
		else if (num == 2f)
		{
			this.currentCash -= 500f;
		}
		else if (num == 3f)
		{
			this.currentCash -= 850f;
		}
	}

	public virtual void NumberHere(float num)
	{
		this.currentCash = num;
	}

	public virtual void SplashNow()
	{
		this.slideIn = true;
	}

	public virtual void Update()
	{
		if (this.slideIn)
		{
			// Each frame moves the splash a deltaTime*3.5 fraction of the way to x 0. The black
			// bar starts following once the splash passes -0.5, and this phase ends when the bar
			// passes -0.5 too.
			this.delivSplash.localPosition = new Vector3(Mathf.Lerp(this.delivSplash.localPosition.x, 0f, Time.deltaTime * 3.5f), this.delivSplash.localPosition.y, this.delivSplash.localPosition.z);
			if (!(this.delivSplash.localPosition.x <= -0.5f))
			{
				this.blackbar.localPosition = new Vector3(Mathf.Lerp(this.blackbar.localPosition.x, 0f, Time.deltaTime * 3.5f), this.blackbar.localPosition.y, this.blackbar.localPosition.z);
			}
			if (!(this.blackbar.localPosition.x <= -0.5f))
			{
				this.isSlid = true;
				this.slideIn = false;
			}
		}
		if (this.isSlid)
		{
			this.blackbar.localPosition = new Vector3(Mathf.Lerp(this.blackbar.localPosition.x, 20f, Time.deltaTime * 4f), this.blackbar.localPosition.y, this.blackbar.localPosition.z);
			this.delivSplash.localPosition = new Vector3(Mathf.Lerp(this.delivSplash.localPosition.x, 20f, Time.deltaTime * 4f), this.delivSplash.localPosition.y, this.delivSplash.localPosition.z);
			// Both slide off toward x 20, and passing 18 counts as done because Lerp never reaches
			// 20 exactly.
			if (!(this.blackbar.localPosition.x <= 18f))
			{
				this.slidingOver = true;
			}
		}
		if (this.slidingOver)
		{
			// This runs in the same frame the flag is set, and clearing isSlid as well means
			// TippingTime starts only once.
			this.StartCoroutine_Auto(this.TippingTime());
			this.slidingOver = false;
			this.isSlid = false;
		}
		if (this.stackBoxes)
		{
			// Any box whose target was not set in MedalTime keeps the default zero vector and
			// rotation, so it eases toward the local origin.
			this.bronzeAnim.transform.localPosition = Vector3.Lerp(this.bronzeAnim.transform.localPosition, this.bronzePos, Time.deltaTime * 6f);
			this.bronzeAnim.transform.rotation = Quaternion.Slerp(this.bronzeAnim.transform.rotation, Quaternion.Euler(this.bronzeRot), Time.deltaTime * 6f);
			this.silverAnim.transform.localPosition = Vector3.Lerp(this.silverAnim.transform.localPosition, this.silverPos, Time.deltaTime * 6f);
			this.silverAnim.transform.rotation = Quaternion.Slerp(this.silverAnim.transform.rotation, Quaternion.Euler(this.silverRot), Time.deltaTime * 6f);
			this.goldAnim.transform.localPosition = Vector3.Lerp(this.goldAnim.transform.localPosition, this.goldPos, Time.deltaTime * 6f);
			this.goldAnim.transform.rotation = Quaternion.Slerp(this.goldAnim.transform.rotation, Quaternion.Euler(this.goldRot), Time.deltaTime * 6f);
		}
	}

	public virtual IEnumerator TippingTime()
	{
		this.bronzeAnim.gameObject.SetActive(true);
		this.silverAnim.gameObject.SetActive(true);
		this.goldAnim.gameObject.SetActive(true);
		// HowMuchPizza is sent with this object as its argument, and ThisMuchPizza stores whatever
		// count it receives into finalPizzas.
		this.GameManager.SendMessage("HowMuchPizza", this.gameObject);
		this.bronzeAnim.SetBool("fadein", true);
		yield return new WaitForSeconds(0.15f);
		this.silverAnim.SetBool("fadein", true);
		yield return new WaitForSeconds(0.15f);
		this.goldAnim.SetBool("fadein", true);
		int i = 0;
		extrapoints[] entries = this.txtpointlist;
		int length = entries.Length;
		while (i < length)
		{
			// Each entry appears 0.4 s after the previous one, so five entries take 2 s after the
			// gold box starts fading in.
			yield return new WaitForSeconds(0.4f);
			GameObject pointVisualizer = (GameObject)UnityEngine.Object.Instantiate(this.prefabTxt, this.pointSpawn.position, this.pointSpawn.rotation);
			pointVisualizer.SendMessage("nameStr", entries[i].txt);
			pointVisualizer.SendMessage("floater", entries[i].num);
			this.ptVisCounter++;
			if (this.ptVisCounter == this.txtpointlist.Length)
			{
				// The medal comes from the summed points: 850 or more gives gold, 500 or more
				// silver, and anything below bronze. For example, 150+100+100+50+225 = 625 gives
				// silver and a 500 tip.
				float points = System.Linq.Enumerable.Sum(this.txtpointlist, p => p.num);
				if (points >= 850f) this.gold();
				else if (points >= 500f) this.silver();
				else this.bronze();
				// When ptVisCounter starts at zero, this point is reached on the last entry, so no
				// text is spawned after this wait.
				yield return new WaitForSeconds(2f);
				this.StartCoroutine_Auto(this.MedalTime());
			}
			i++;
		}
	}

	public virtual void ThisMuchPizza(int piz)
	{
		this.finalPizzas = piz;
	}

	public virtual void bronze()
	{
		this.bronzeAnim.SetBool("win", true);
		this.finalTip = 250f;
	}

	public virtual void silver()
	{
		this.silverAnim.SetBool("win", true);
		this.finalTip = 500f;
	}

	public virtual void gold()
	{
		this.finalTip = 850f;
		this.goldAnim.SetBool("win", true);
	}

	public virtual IEnumerator MedalTime()
	{
		// Branches on finalTip as set by bronze, silver or gold. Losing boxes play lose,
		// lower-ranked winning boxes play stack, and the box for the medal won is moved to Pos3.
		if (!(this.finalTip < 850f))
		{
			this.medalWon = 3f;
			this.bronzeAnim.SetBool("stack", true);
			yield return new WaitForSeconds(0.2f);
			this.silverAnim.SetBool("stack", true);
			yield return new WaitForSeconds(0.8f);
			this.bronzePos = this.Pos1;
			this.bronzeRot = this.Rot1;
			this.silverPos = this.Pos2;
			this.silverRot = this.Rot2;
			this.goldPos = this.Pos3;
			this.goldRot = this.Rot3;
			this.stackBoxes = true;
			this.StartCoroutine_Auto(this.FinalizeCashing());
		}
		else if (!(this.finalTip < 500f))
		{
			this.medalWon = 2f;
			this.goldAnim.SetBool("lose", true);
			yield return new WaitForSeconds(1.6f);
			this.bronzeAnim.SetBool("stack", true);
			yield return new WaitForSeconds(0.8f);
			this.bronzePos = this.Pos2;
			this.bronzeRot = this.Rot2;
			this.silverPos = this.Pos3;
			this.silverRot = this.Rot3;
			this.stackBoxes = true;
			this.StartCoroutine_Auto(this.FinalizeCashing());
		}
		else
		{
			this.medalWon = 1f;
			this.goldAnim.SetBool("lose", true);
			yield return new WaitForSeconds(0.2f);
			this.silverAnim.SetBool("lose", true);
			yield return new WaitForSeconds(0.8f);
			this.bronzePos = this.Pos3;
			this.bronzeRot = this.Rot3;
			this.stackBoxes = true;
			this.StartCoroutine_Auto(this.FinalizeCashing());
		}
	}

	public virtual IEnumerator FinalizeCashing()
	{
		// Shows the cash before the tip and triggers Addup on the tip text. About 2.1 s after this
		// coroutine starts, it adds finalTip, shows the new total and saves.
		yield return new WaitForSeconds(0.9f);
		this.finalCash.SetActive(true);
		this.finalCash.SendMessage("NumberHere", this.currentCash);
		yield return new WaitForSeconds(0.6f);
		this.TipTextObj.SendMessage("Addup");
		yield return new WaitForSeconds(0.6f);
		this.currentCash += this.finalTip;
		this.finalCash.SendMessage("NumberHere", this.currentCash);
		// Saving happens here, before the office and restart objects appear, so the stored cash
		// already includes the tip.
		this.SendInfo();
		this.toOffice.SetActive(true);
		yield return new WaitForSeconds(2.75f);
		this.Restart.SetActive(true);
	}

	public virtual void SendInfo()
	{
		if (this.isBossLevel)
		{
			// Boss levels always report medal 1, whatever was earned.
			this.medalWon = 1f;
			this.GameManager.SendMessage(this.thisLevelString, this.medalWon);
			this.GameManager.SendMessage("SaveAllFiles");
		}
		else
		{
			// The pizza count is lowered by 3 and kept within 0..30: 5 stores 2, 1 stores 0, and
			// 40 stores 30.
			this.finalPizzas -= 3;
			this.finalPizzas = Mathf.Clamp(this.finalPizzas, 0, 30);
			this.GameManager.SendMessage("StorePizza", this.finalPizzas);
			// The level string names the GameController message that receives the medal, which is
			// StoreTowerOne by default.
			this.GameManager.SendMessage(this.thisLevelString, this.medalWon);
			this.GameManager.SendMessage("StoreCash", this.currentCash);
			this.GameManager.SendMessage("SaveAllFiles");
		}
	}

	public virtual void Main()
	{
	}
}
