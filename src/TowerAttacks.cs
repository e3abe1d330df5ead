/*
 * Runs the boss tower fight. While the tower is active, Update spawns attacks near the player on a
 * per-attack delay and eases the shield bar and material colours toward their targets. The shield
 * blocks health damage and is powered by fixtures. Each ShieldDamage message costs one point, and
 * at zero ShieldDown drops the shield. After rechargedelay seconds with the shield down, a warning
 * shows and ShieldUp restores it. Main must fill both attack dictionaries before Update looks them
 * up. When health reaches zero, the player is notified and the victory effects start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TowerAttacks : MonoBehaviour
{	
	public GameObject[] attacks;
	public float atkNumber = 1;
	public bool atkCharging = false;

	public float attackTimer = 0;
	public Dictionary<int,float> atkDelayDictionary = new Dictionary<int, float>();
	public Dictionary<int,Vector3> atkOffsetDictionary = new Dictionary<int, Vector3>();
	public Transform PlayerObj;
	
	public GameObject GooManager;

	public float Shields = 10;
	public float Health = 100;

	public MeshRenderer shieldIcon;
	public Material BossMaterial;
	
	public MeshRenderer shieldObj;
	public Material shieldMaterial;
	
	public Quaternion curShieldColor;
	public Quaternion targShieldColor;
	
	/// <summary>
	/// These quaternions only hold RGBA values in the 0–255 range. Update divides each component by
	/// 255 to build the shield colour.
	/// </summary>
	public Quaternion fullShieldColor = new Quaternion(0,192,255,90);
	public Quaternion damageShieldColor = new Quaternion(255,0,0,100);
	
	public Vector3 currentColor = new Vector3(0,0,0);
	/// <summary>
	/// These are RGB values in the 0–255 range for the boss icon material.
	/// </summary>
	public Vector3 targetColor = new Vector3(50,50,50);
	
	public Vector3 ShieldColor;
	public Vector3 DamageColor;
	
	public Transform ShieldScalar;
	public float targetShieldScalar;
	
	public Transform HealthScalar;
	public Transform FakeScalar;
	
	public bool test = false;
	public bool isActive = false;
	
	public GameObject FixtureContainer;
	public Animator[] Fixtures;
	
	public GameObject lastHitObj;
	
	public bool shieldActive = false;
	public float ShieldStrength = 15;
	public bool canRecharge = false;
	public float rechargedelay = 10;
	public float rechargeTimer = 0;
	
	public GameObject warning;
	public bool warnSent = false;

	public GameObject prompt;
	public GameObject victoryScr;
	public GameObject[] explosions;
	
	public float initHp;
	public bool GameOverCantDie;
	
	public AudioClip bossloopclip;
	public AudioSource audyo;
	
	
	//	shield/health bar logic
	
	public IEnumerator Start()
	{
		GooManager = GameObject.FindGameObjectWithTag("MenuMan");
		
		// Reading .material gives this renderer its own material instance, so colour changes
		// affect only this object.
		BossMaterial = shieldIcon.material;
		shieldMaterial = shieldObj.material;
		
		Vector3 fakeScale = FakeScalar.localScale;
		// The fake bar is set once to the starting health fraction. Health 100 gives an x scale of
		// 1.
		fakeScale.x = Health/100;
		FakeScalar.localScale = fakeScale;
		
		initHp = Health;
		Fixtures = FixtureContainer.GetComponentsInChildren<Animator>();
		// Each fixture is worth one shield point, so the shield survives one ShieldDamage per
		// fixture.
		ShieldStrength = Fixtures.Length;
		// Without a Skip call, the fight starts 12 seconds after Start.
		yield return new WaitForSeconds(12);
		if (!isActive) {
			GooManager.SendMessage("GooOn");
			StartCoroutine(ShieldUp());
			isActive = true;
		}
	}
	
	public void Update()
	{
		// attacks fire on timer intervals based on a dictionary
		// shield/health bar logic dependent
	if(isActive == true)
	{
		
		if (atkCharging == false)
		{
			// atkNumber 1 selects attacks[0] with offset (1,60,50) from the player's position. The
			// integer Random.Range excludes its upper bound, so the yaw jitter is -25 to 24
			// degrees.
			GameObject atkHolder = (GameObject) Instantiate(attacks[(int)(atkNumber-1)], PlayerObj.position+atkOffsetDictionary[(int)(atkNumber-1)], PlayerObj.rotation*Quaternion.Euler(Random.Range(-5,5),Random.Range(-25,25),Random.Range(-5,5)));
			
			Destroy(atkHolder,2);
			atkCharging = true;
		}
		else
		{
			// The delay is counted from the spawn frame. Key 0 waits 5 seconds before the next
			// spawn.
			if (attackTimer >= atkDelayDictionary[(int)(atkNumber-1)])// attack delay per move/animation
			{
				attackTimer = 0;
				atkCharging = false;
			}
			else
			{
				attackTimer += Time.deltaTime;
			}
		}
		// health/shield logic
		currentColor = Vector3.Lerp(currentColor, targetColor, Time.deltaTime*2);
		
		curShieldColor.x = Mathf.Lerp(curShieldColor.x, targShieldColor.x, Time.deltaTime*2);
		curShieldColor.y = Mathf.Lerp(curShieldColor.y, targShieldColor.y, Time.deltaTime*2);
		curShieldColor.z = Mathf.Lerp(curShieldColor.z, targShieldColor.z, Time.deltaTime*2);
		curShieldColor.w = Mathf.Lerp(curShieldColor.w, targShieldColor.w, Time.deltaTime*2);
		
		float tempX = Mathf.Lerp(ShieldScalar.localScale.x, targetShieldScalar, Time.deltaTime*1);
		Vector3 tempHold = ShieldScalar.localScale;
		tempHold.x = tempX;
		ShieldScalar.localScale = tempHold;
		
		// The guard keeps the bar from taking a negative scale. Health 64 gives an x scale of
		// 0.64.
		if (Health > 0)
		{
			float HpScalar = Health/100;
			Vector3 tempHolder = HealthScalar.localScale;
			tempHolder.x = HpScalar;
			HealthScalar.localScale = tempHolder;
		}
		
		// The recharge timer only advances while the shield is down and canRecharge is set.
		if (shieldActive == false && canRecharge == true)
			rechargeTimer += Time.deltaTime;
		
		// With rechargedelay 10, the warning fires at 8 seconds, 2 seconds before the shield
		// returns. ShieldDown clears warnSent so every cycle warns once.
		if (rechargeTimer >= rechargedelay-2 && warnSent == false)
		{
			StartCoroutine(WarnPlayer());
			warnSent = true;
		}
		
		if (rechargeTimer >= rechargedelay && shieldActive == false)
		{
			StartCoroutine(ShieldUp());
			ShieldStrength = Fixtures.Length;
			rechargeTimer = 0;
		}
	}
		
		// Colours are written even when inactive, so fades still finish after the fight ends.
		BossMaterial.color = new Color((currentColor.x/255),BossMaterial.color.g,BossMaterial.color.b,BossMaterial.color.a);
		BossMaterial.color = new Color(BossMaterial.color.r, (currentColor.y/255), BossMaterial.color.b, BossMaterial.color.a);
		BossMaterial.color = new Color(BossMaterial.color.r,BossMaterial.color.g, (currentColor.z/255), BossMaterial.color.a);
		
		shieldMaterial.color = new Color((curShieldColor.x/255),shieldMaterial.color.g,shieldMaterial.color.b,shieldMaterial.color.a);
		shieldMaterial.color = new Color(shieldMaterial.color.r, (curShieldColor.y/255), shieldMaterial.color.b, shieldMaterial.color.a);
		shieldMaterial.color = new Color(shieldMaterial.color.r,shieldMaterial.color.g, (curShieldColor.z/255), shieldMaterial.color.a);
		shieldMaterial.color = new Color(shieldMaterial.color.r,shieldMaterial.color.g,shieldMaterial.color.b, (curShieldColor.w/255));
		
		// The victory branch is skipped once PlayerDead has set GameOverCantDie.
		if (Health <= 0 && GameOverCantDie == false)
		{
			PlayerObj.SendMessage("IWonStopPlaying");
			victoryScr.SetActive(true);
			rechargeTimer = 0;
			isActive = false;
			SendMessage("Dead");
			Explode();
		}
	}
	
	public IEnumerator ShieldDown()
	{
		// Hits while the shield is already down do nothing here. This also stops a second
		// ShieldDamage from reopening the prompt.
		if (shieldActive == true)
		{
			targetShieldScalar = 0;
			shieldObj.gameObject.GetComponent<Collider>().enabled = false;
			shieldActive = false;
			targetColor = Vector3.zero;
			targShieldColor = new Quaternion(0,0,0,0);
			
			warnSent = false;
			
			prompt.SetActive(true);
			yield return new WaitForSeconds(1.8f);
			prompt.SetActive(false);
		}
	}
	
	public IEnumerator ShieldUp()
	{
		shieldActive = true;
		// With initHp 100, the shield bar grows back to a scale of 1.
		targetShieldScalar = initHp/100;
		targetColor = ShieldColor;
		targShieldColor = fullShieldColor;
		yield return new WaitForSeconds(2);
		// The collider comes back only after the 2-second grow-in, so the shield cannot block hits
		// while it is still appearing.
		shieldObj.gameObject.GetComponent<Collider>().enabled = true;
		
		foreach(Animator fix in Fixtures)
		{
			fix.SetBool("isDestroyed", false);
			fix.SetBool("isActive", true);
			BoxCollider[] fixCol = fix.gameObject.GetComponentsInChildren<BoxCollider>();
			// Only the first BoxCollider found under each fixture is re-enabled.
			fixCol[0].enabled = true;
		}
	}
	
	
	public IEnumerator ShieldDamage()
	{
		if(shieldActive == true)
		{
			targShieldColor = damageShieldColor;
			targetColor = Vector3.zero;
			// shieldActive is checked again after the flash because the shield may have dropped
			// during the wait. With four fixtures, the fourth completed hit starts ShieldDown.
			yield return new WaitForSeconds(0.3f);
			if(shieldActive == true)
			{
				targetColor = ShieldColor;
				targShieldColor = fullShieldColor;
				ShieldStrength-=1;
				if (ShieldStrength <= 0)
					StartCoroutine(ShieldDown());
			}
		}
	}
	
	
	
	public IEnumerator TakingDamage()
	{
		targetColor = DamageColor;
		yield return new WaitForSeconds(0.2f);
		targetColor = Vector3.zero;
	}
	
	
	public void OnTriggerEnter(Collider col)
	{
		if (GameOverCantDie == false)
		{
			// lastHitObj stops the same object from dealing damage twice in a row. From 100
			// health, 25 projectile hits at 4 damage each bring it to zero.
			if(shieldActive == false && col.gameObject != lastHitObj)
			{
				if (col.tag == "Projectile")
				{
					Health-=4;
					StartCoroutine(TakingDamage());
					lastHitObj = col.gameObject;
				}
			
				if (col.tag == "HighDamage")
				{
					Health-=7;
					StartCoroutine(TakingDamage());
					lastHitObj = col.gameObject;
				}
			}
		}
	}

	public void Skip()
	{
		if (isActive == false)
		{
			// GetComponentsInChildren also searches this object itself, so index 0 may be this
			// object's own animator.
			Animator[] introAnims = gameObject.GetComponentsInChildren<Animator>();
			introAnims[0].SetBool("SkipIntro", true);
			audyo.clip = bossloopclip;
			audyo.Play();
			audyo.loop = true;
			
	        // Skip does the same activation as Start's 12-second wait. Because it sets isActive,
	        // the later check in Start does nothing.
	        StartCoroutine(ShieldUp());
			isActive = true;
	
			attackTimer = 0;
			
			
			foreach(Animator fix in Fixtures)
				fix.SetBool("isActive", true);
		}
		
	}
	
	
	
	public IEnumerator WarnPlayer()
	{
		warning.SetActive(true);
		yield return new WaitForSeconds(2);
		warning.SetActive(false);
	}
	
	public void Explode()
	{
		foreach(GameObject x in explosions)
		{
			x.SetActive(true);
		}
	}
	
	public void PlayerDead()
	{
		// This flag blocks all further damage and the victory check.
		GameOverCantDie = true;
		audyo.Stop();
	}
	
	public void Main()
	{
		// Keys are atkNumber minus one, so atkNumber 1 uses key 0 and must stay between 1 and 3.
		atkDelayDictionary[0] = 5;
		atkDelayDictionary[1] = 0.1f;
		atkDelayDictionary[2] = 1.5f;
		
		atkOffsetDictionary[0] = new Vector3(1,60,50);
		atkOffsetDictionary[1] = new Vector3(-30,16,65);
		atkOffsetDictionary[2] = new Vector3(-30,16,65);
	}
}
