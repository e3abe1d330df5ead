/*
 * Runs a boss fight. After a 12-second wait, or a call to Skip, the boss becomes active and spawns
 * the attack chosen by atkNumber near the player, using the spawn delay and offset stored for that
 * attack. The boss tint fades toward targetColor, and the shield and health bars ease to their
 * widths. Trigger hits lower Health. At zero Health, unless the player has died, the script shows
 * the victory screen, sends Dead and turns on the explosions. The dictionaries are filled only in
 * Main, so Update's lookups need Main to have run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

[Serializable]
public class noShieldBossAttacks : MonoBehaviour
{
    public GameObject[] attacks;
    /// <summary>
    /// One-based: attacks[atkNumber - 1] and the dictionary key atkNumber - 1 must all exist.
    /// </summary>
    public float atkNumber;
    public bool atkCharging;
    public float attackTimer;
    public Dictionary<int, float> atkDelayDictionary;
    public Dictionary<int, Vector3> atkOffsetDictionary;
    public Transform PlayerObj;
    public GameObject GooManager;
    public float Health;
    public MeshRenderer shieldIcon;
    public Material BossMaterial;
    public MeshRenderer shieldObj;
    public Material shieldMaterial;
    /// <summary>
    /// Colors are kept in 0–255 units and divided by 255 when they are written to the material.
    /// </summary>
    public Vector3 currentColor;
    public Vector3 targetColor;
    public Vector3 ShieldColor;
    public Vector3 DamageColor;
    public Transform ShieldScalar;
    public float targetShieldScalar;
    public Transform HealthScalar;
    public Transform FakeScalar;
    public float initFake;
    public bool test;
    public bool isActive;
    public GameObject lastHitObj;
    public GameObject prompt;
    public GameObject victoryScr;
    public GameObject BossLookCam;
    public GameObject[] explosions;
    public bool GameOverCantDie;

    public noShieldBossAttacks()
    {
        atkNumber = 1;
        atkDelayDictionary = new Dictionary<int, float>();
        atkOffsetDictionary = new Dictionary<int, Vector3>();
        Health = 100;
        currentColor = new Vector3(0, 0, 0);
        targetColor = new Vector3(50, 50, 50);
    }
    public virtual IEnumerator Start()
    {
        GooManager = GameObject.FindGameObjectWithTag("MenuMan");
        BossMaterial = shieldIcon.material;
        shieldMaterial = shieldObj.material;
        // Health is 100 here, so FakeScalar gets an x scale of 1.
        initFake = Health;
        var scale = FakeScalar.localScale;
        scale.x = initFake / 100;
        FakeScalar.localScale = scale;
        yield return new WaitForSeconds(12);
        // If Skip has already activated the boss, GooOn is not sent.
        if (!isActive)
        {
            GooManager.SendMessage("GooOn");
            isActive = true;
        }
    }
    public virtual void Update()
    {
        if (isActive == true)
        {
            if (!atkCharging)
            {
                // Spawns at the player's position plus the attack's offset. The integer
                // Random.Range tilts the attack by -5..4 and -25..24 degrees.
                var attack = (GameObject)GameObject.Instantiate(attacks[(int)(atkNumber - 1)], PlayerObj.position + atkOffsetDictionary[(int)(atkNumber - 1)], PlayerObj.rotation * Quaternion.Euler(UnityEngine.Random.Range(-5, 5), UnityEngine.Random.Range(-25, 25), UnityEngine.Random.Range(-5, 5)));
                Destroy(attack, 2);
                atkCharging = true;
            }
            else if (attackTimer >= atkDelayDictionary[(int)(atkNumber - 1)])
            {
                attackTimer = 0;
                atkCharging = false;
            }
            else attackTimer += Time.deltaTime;
            currentColor = Vector3.Lerp(currentColor, targetColor, Time.deltaTime * 2);
            var shieldWidth = Mathf.Lerp(ShieldScalar.localScale.x, targetShieldScalar, Time.deltaTime * 1);
            var shieldScale = ShieldScalar.localScale;
            shieldScale.x = shieldWidth;
            ShieldScalar.localScale = shieldScale;
            // Bar width is Health / 100, so a Health of 52 gives 0.52. The guard keeps the width
            // from going negative.
            if (Health > 0)
            {
                var healthWidth = Health / 100;
                var healthScale = HealthScalar.localScale;
                healthScale.x = healthWidth;
                HealthScalar.localScale = healthScale;
            }
        }
        // This runs even when the boss is inactive, applying the last currentColor. A channel
        // value of 50 becomes about 0.196.
        var color = BossMaterial.color;
        color.r = currentColor.x / 255;
        BossMaterial.color = color;
        var color2 = BossMaterial.color;
        color2.g = currentColor.y / 255;
        BossMaterial.color = color2;
        var color3 = BossMaterial.color;
        color3.b = currentColor.z / 255;
        BossMaterial.color = color3;
        // GameOverCantDie, set by PlayerDead, blocks victory once the player has died.
        if (Health <= 0 && !GameOverCantDie)
        {
            PlayerObj.SendMessage("IWonStopPlaying");
            victoryScr.SetActive(true);
            BossLookCam.SetActive(true);
            isActive = false;
            gameObject.SendMessage("Dead");
            Explode();
        }
    }
    public virtual IEnumerator TakingDamage()
    {
        targetColor = DamageColor;
        yield return new WaitForSeconds(0.2f);
        targetColor = Vector3.zero;
    }
    public virtual void OnTriggerEnter(Collider col)
    {
        // lastHitObj keeps a single collider from hitting twice in a row. Projectiles deal 4 and
        // HighDamage deals 7, so 25 projectile hits take 100 Health to 0.
        if (!GameOverCantDie && col.gameObject != lastHitObj)
        {
            if (col.tag == "Projectile")
            {
                Health -= 4;
                StartCoroutine(TakingDamage());
                lastHitObj = col.gameObject;
            }
            if (col.tag == "HighDamage")
            {
                Health -= 7;
                StartCoroutine(TakingDamage());
                lastHitObj = col.gameObject;
            }
        }
    }
    public virtual void Skip()
    {
        var animators = gameObject.GetComponentsInChildren<Animator>();
        // Throws if the boss has no Animator among its children.
        animators[0].SetBool("SkipIntro", true);
        isActive = true;
        attackTimer = 0;
    }
    public virtual void Explode()
    {
        var index = 0;
        var items = this.explosions;
        for (var length = items.Length; index < length; index++) items[index].SetActive(true);
    }
    public virtual void PlayerDead()
    {
        GameOverCantDie = true;
    }
    public virtual void Main()
    {
        // Keys 0 to 2 correspond to atkNumber values 1 to 3.
        atkDelayDictionary[0] = 5;
        atkDelayDictionary[1] = 0.1f;
        atkDelayDictionary[2] = 1.5f;
        atkOffsetDictionary[0] = new Vector3(1, 60, 50);
        atkOffsetDictionary[1] = new Vector3(-30, 16, 65);
        atkOffsetDictionary[2] = new Vector3(-30, 16, 65);
    }
}
