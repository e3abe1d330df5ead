/*
 * Tracks player health as a row of pods, each holding hPerPod points, and drives each pod's
 * Animator and a warning visual. AddDamage drains the current pod and carries any overflow into
 * the next one. When the last pod empties, it sends CheckDead to the player, and PlayerDead to the
 * boss object on boss levels. Update times the hurt state and, with canHealSelf, slowly refills
 * the current pod. Start must run before damage arrives, since it counts the pods, picks the first
 * one and finds the Player, Flycam and boss objects by tag.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthVis : MonoBehaviour
{
    public GameObject Player;
    public GameObject FlyCam;
    public GameObject DeathMenu;
    public GameObject warningVis;
    public GameObject[] HealthPods;
    public int numPods;
    public bool canHealSelf;
    /// <summary>
    /// 1-based index into HealthPods of the pod now being drained.
    /// </summary>
    public int currentNum;
    public GameObject currentPod;
    public float currentHealth;
    public Animator currentAniMaster;
    public float hPerPod;
    public float podRegen;
    public bool isTakingDamage;
    public float DamageTimer;
    public float DmgDelay;
    public bool isDead;
    public float LeftOver;
    public bool levelWonStopDying;
    public bool isBossLevel;
    public GameObject CageTower;

    public HealthVis()
    {
        currentNum = 1;
        currentHealth = 20;
        hPerPod = 13;
        podRegen = 1;
        DmgDelay = 0.3f;
    }

    public virtual void ExtraHP(float num)
    {
        // Each extra point adds 5 per pod, so num 2 gives 23, and the current pod is refilled to
        // that. Only num 3 turns on self-healing.
        hPerPod = 13 + (num * 5);
        currentHealth = hPerPod;
        if (num == 3)
        {
            canHealSelf = true;
        }
        else
        {
            canHealSelf = false;
        }
    }

    public virtual void Start()
    {
        numPods = HealthPods.Length;
        GetPod();
        Player = GameObject.FindGameObjectWithTag("Player");
        FlyCam = GameObject.FindGameObjectWithTag("Flycam");
        if (isBossLevel)
        {
            CageTower = GameObject.FindGameObjectWithTag("boss");
        }
    }

    /// <summary>
    /// Bypasses the pods: marks the current pod empty and messages the player and fly camera
    /// directly, unless the level is already won.
    /// </summary>
    public virtual void LavaDeath()
    {
        if (!levelWonStopDying)
        {
            currentAniMaster.SetBool("isEmpty", true);
            Player.SendMessage("Dead");
            FlyCam.SendMessage("Dead");
            DeathMenu.SetActive(true);
            isDead = true;
        }
    }

    public virtual void GetPod()
    {
        // currentNum is 1-based, so it must lie between 1 and HealthPods.Length; the new pod
        // starts full.
        this.currentPod = HealthPods[currentNum - 1];
        currentAniMaster = currentPod.GetComponent<Animator>();
        currentHealth = hPerPod;
    }

    public virtual void AddDamage(float amount)
    {
        if (!isDead)
        {
            currentHealth -= amount;
            currentAniMaster.SetBool("TakingDamage", true);
            DamageTimer = 0;
            isTakingDamage = true;
            warningVis.SetActive(true);
            if (currentHealth <= 0)
            {
                // LeftOver is zero or negative, and passing -LeftOver to the next pod applies the
                // excess. With 13 per pod, 4 health and a hit of 10, LeftOver is -6 and the next
                // pod drops to 7.
                LeftOver = currentHealth;
                // Moves on only while a later pod exists; on the last pod the player dies unless
                // the level is won.
                if (currentNum <= numPods - 1)
                {
                    currentAniMaster.SetBool("isEmpty", true);
                    currentNum += 1;
                    GetPod();
                    AddDamage(-LeftOver);
                }
                else if (!levelWonStopDying)
                {
                    if (isBossLevel)
                    {
                        CageTower.SendMessage("PlayerDead");
                    }
                    currentAniMaster.SetBool("isEmpty", true);
                    Player.SendMessage("CheckDead");
                    warningVis.SetActive(false);
                }
            }
            // Each hit starts its own HideWarning, so the warning and the TakingDamage flag are
            // cleared 2.5 seconds after every hit, even when later hits follow.
            StartCoroutine(HideWarning());
        }
    }

    public virtual void Update()
    {
        if (!isDead)
        {
            if (isTakingDamage)
            {
                DamageTimer += Time.deltaTime;
                // Regeneration waits DmgDelay, 0.3 seconds by default, after the latest hit.
                if (DamageTimer >= DmgDelay)
                {
                    isTakingDamage = false;
                }
            }
            else
            {
                if (currentHealth <= hPerPod)
                {
                    if (canHealSelf)
                    {
                        // At podRegen 1 this adds one point per second.
                        currentHealth += Time.deltaTime * podRegen;
                    }
                }
                else
                {
                    // Once regeneration pushes health past hPerPod, the hurt animation and the
                    // warning are cleared.
                    currentAniMaster.SetBool("TakingDamage", false);
                    warningVis.SetActive(false);
                }
            }
        }
    }

    public virtual System.Collections.IEnumerator HideWarning()
    {
        yield return new WaitForSeconds(2.5f);
        currentAniMaster.SetBool("TakingDamage", false);
        warningVis.SetActive(false);
    }

    /// <summary>
    /// Refills every pod and restarts at the first. isRefilled is held for one second, then
    /// cleared.
    /// </summary>
    public virtual System.Collections.IEnumerator ResetFullHealth()
    {
        currentNum = 1;
        this.currentPod = HealthPods[currentNum - 1];
        currentAniMaster = currentPod.GetComponent<Animator>();
        currentHealth = hPerPod;
        foreach (var item in HealthPods)
        {
            item.GetComponent<Animator>().SetBool("isRefilled", true);
            item.GetComponent<Animator>().SetBool("isEmpty", false);
            item.GetComponent<Animator>().SetBool("TakingDamage", false);
        }
        yield return new WaitForSeconds(1f);
        foreach (var item in HealthPods)
        {
            item.GetComponent<Animator>().SetBool("isRefilled", false);
        }
    }

    public virtual void Main()
    {
    }
}
