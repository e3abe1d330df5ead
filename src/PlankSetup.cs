/*
 * Spawns four copies of planktarg at four spot transforms, and spawns a fresh set once all four
 * copies are gone.
 */
using UnityEngine;

[System.Serializable]
public class PlankSetup: MonoBehaviour{


	public GameObject g1;
	public GameObject g2;
	public GameObject g3;
	public GameObject g4;

	public Transform spot1;
	public Transform spot2;
	public Transform spot3;
	public Transform spot4;

	public GameObject planktarg;

	public virtual void Start () {

		 Setup();
	}

	public virtual void Setup () {
		g1 = (GameObject) Instantiate(planktarg, spot1.position, spot1.rotation);
		g2=(GameObject) Instantiate(planktarg, spot2.position, spot2.rotation);
		g3=(GameObject) Instantiate(planktarg, spot3.position, spot3.rotation);
		g4=(GameObject) Instantiate(planktarg, spot4.position, spot4.rotation);
	}

	public virtual void Update () {
		// Unity's overloaded == treats destroyed objects as null, so the set is rebuilt only after
		// all four are destroyed. A single survivor keeps the other three from coming back.
		if (g1 == null && g2 == null && g3 == null && g4 == null) Setup();
	}

	public virtual void Main () {
	}
}
