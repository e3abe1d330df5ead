/*
 * Aims and fires pooled projectiles at a target within range. Start creates the HitBox from
 * targetFinder at emitPos, sizes it to boundSize, sends it this object and the emit point, records
 * the tracker's rest rotation and fills the pool. newTarget and noTarget set or clear the target;
 * each physics step then either eases the tracker to rest and resets the HitBox once, or aims,
 * checks range and runs a cycle of between-shot delay, charge, Fire and, after burstSize shots,
 * Reload. Fire reuses pool slots in turn and stores each predicted aim point in targetPool.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EnemyWeapon : MonoBehaviour
{
    public GameObject targetFinder;

    public GameObject HitBox;

    public Transform currentTarget;

    public Animator aniMaster;

    public Transform trackingObj;

    public Rigidbody projectile;

    public int poolTotal;

    /// <summary>
    /// Filled in place by CreateProjectilePool; its length and targetPool's must be at least
    /// poolTotal, where curPoolNum wraps to 0.
    /// </summary>
    public Rigidbody[] thePool;

    public Vector3[] targetPool;

    public int curPoolNum;

    public Rigidbody currentProjectile;

    /// <summary>
    /// Set when the between-shot delay ends and cleared when the shot starts; FixedUpdate calls
    /// PrepareFire while it is true, else BurstFiring.
    /// </summary>
    public bool isCharging;
   
	/// <summary>
	/// Zeroed only on reload, so only the first shot of a burst waits chargeSpeed; later shots fire
	/// as soon as their between-shot delay ends.
	/// </summary>
	public float chargeTimer;
	
	public float chargeSpeed;

	public float burstSize;

	public float shotsFired;

	public float btwShotDelay;

	public float btwTimer;

	public float reloadDelay;

	private float reloadTimer;

	public Vector3 boundSize;

	public float attackRange;

	public float projectileSpeed;

	public float trackSpeed;

	public float projectileLife;

	public Transform emitPos;

	public Vector3 targetOffset;

	public bool isFiring;

	public bool hasTarget;

	public Quaternion restRotation;

	public float restSpeed;

	public bool alreadyReset;

    public AudioSource audiYo;

    public float pitchiness;

    /// <summary>
    /// With playOnce the sound plays once per burst; singlePlay records that and Reload clears it.
    /// </summary>
    public bool playOnce;

    public bool singlePlay;

    public float lagTime;

    public EnemyWeapon()
    {
        burstSize = 1;
        btwShotDelay = 0.1f;
        reloadDelay = 0.5f;
        boundSize = new Vector3(50, 10, 80);
        attackRange = 50;
        projectileSpeed = 200;
        trackSpeed = 10;
        projectileLife = 0.3f;
        targetOffset = new Vector3(0, 3, 0);
        restSpeed = 3;
        pitchiness = 0.1f;
        lagTime = 1;
    }

    public virtual void Start()
    {
        if (targetFinder != null)
        {
            // Reset and CheckDistance send to HitBox, so targetFinder must be assigned.
            HitBox = (GameObject)Instantiate(targetFinder, emitPos.position, emitPos.rotation);
            HitBox.transform.localScale = boundSize;
            HitBox.SendMessage("MyWeapon", gameObject);
            HitBox.SendMessage("TrackHere", emitPos.gameObject);
        }
        if (trackingObj != null)
        {
            restRotation = trackingObj.rotation;
        }
        CreateProjectilePool();
    }

    public virtual void GarageKillPlease()
    {
        HitBox.SetActive(false);
        gameObject.SetActive(false);
    }

    public virtual void CreateProjectilePool()
    {
        {
            Rigidbody[] pool = thePool;
            int poolIndex = 0;
            for (poolIndex = 0; poolIndex < pool.Length; poolIndex++)
            {
                // Each slot gets a projectile spawned at the emit point and kept inactive until
                // Fire uses it.
                pool[poolIndex] = (Rigidbody)Instantiate(projectile, emitPos.position, emitPos.rotation);
                pool[poolIndex].gameObject.SetActive(false);
            }
        }
    }

    public virtual void newTarget(Transform targObj)
    {
        // The squared distance is compared to attackRange squared. With the default 50, a target
        // must be within 50 units.
        if ((targObj.position - transform.position).sqrMagnitude <= attackRange * attackRange)
        {
            currentTarget = targObj;
            hasTarget = true;
            isFiring = true;
        }
    }

    public virtual void noTarget()
    {
        // Clearing alreadyReset lets Reset run again on the next step without a target.
        currentTarget = null;
        hasTarget = false;
        alreadyReset = false;
    }

    public virtual void FixedUpdate()
    {
        if (hasTarget == false)
        {
            if (trackingObj != null)
            {
                trackingObj.rotation = Quaternion.Slerp(trackingObj.rotation, restRotation, Time.deltaTime * restSpeed);
            }
            isFiring = false;
            Reset();
            if (aniMaster != null)
            {
                aniMaster.SetBool("isFiring", false);
            }
        }
        else
        {
            if (currentTarget != null)
            {
                if (trackingObj != null)
                {
                    RotateTracker();
                }
                CheckDistance();
            }
            // Reload runs every step until reloadDelay passes, and the charge timer is zeroed each
            // time.
            if (shotsFired >= burstSize)
            {
                Reload();
                chargeTimer = 0;
            }
            else
            {
                if (isCharging)
                {
                    PrepareFire();
                }
                else
                {
                    BurstFiring();
                }
            }
        }
    }

    public virtual void CheckDistance()
    {
        if ((currentTarget.position - transform.position).sqrMagnitude >= attackRange * attackRange)
        {
            HitBox.SendMessage("TooFar");
            noTarget();
        }
    }

    public virtual void RotateTracker()
    {
        // Aims at the stored point in the slot the next shot will use; zeroing x and z of the
        // quaternion keeps only its turn about the vertical axis.
        Quaternion look = Quaternion.LookRotation(targetPool[curPoolNum] - trackingObj.position);
        look.x = 0;
        look.z = 0;
        trackingObj.rotation = Quaternion.Slerp(trackingObj.rotation, look, Time.deltaTime * trackSpeed);
    }

    public virtual void BurstFiring()
    {
        // The sound plays when the delay ends, before the charge.
        if (btwTimer >= btwShotDelay)
        {
            isCharging = true;
            btwTimer = 0;
            if (playOnce == false)
            {
                audiYo.pitch = UnityEngine.Random.Range(1 - pitchiness, 1 + pitchiness);
                audiYo.Play();
            }
            else
            {
                if (singlePlay == false)
                {
                    audiYo.pitch = UnityEngine.Random.Range(1 - pitchiness, 1 + pitchiness);
                    audiYo.Play();
                    singlePlay = true;
                }
            }
        }
        else
        {
            btwTimer += Time.deltaTime;
        }
    }

    public virtual void PrepareFire()
    {
        if (chargeTimer >= chargeSpeed)
        {
            StartCoroutine(Fire());
            isCharging = false;
        }
        else
        {
            chargeTimer += Time.deltaTime;
        }
    }

    public virtual void CalcTarget()
    {
    }

    public virtual IEnumerator Fire()
    {
        Quaternion neededRotation = default;
        if (aniMaster != null)
        {
            aniMaster.SetBool("isFiring", true);
            // The shot waits 0.05 s after the animation flag rises; shotsFired and curPoolNum
            // change only after that.
            yield return new WaitForSeconds(0.05f);
            aniMaster.SetBool("isFiring", false);
        }
        currentProjectile = thePool[curPoolNum];
        currentProjectile.transform.position = emitPos.position;
        currentProjectile.transform.rotation = emitPos.rotation;
        currentProjectile.gameObject.SetActive(true);
        thePool[curPoolNum].SendMessage("Reset");
        if (currentTarget != null)
        {
            // The aim point leads the target by lagTime along its forward axis, plus a random
            // sideways term scaled by a quarter of lagTime.
            targetPool[curPoolNum] = currentTarget.position + (currentTarget.forward * lagTime) + (currentTarget.right * ((lagTime / 4) * UnityEngine.Random.Range(-1, 1)));
            // Speed is projectileSpeed toward that point.
            currentProjectile.velocity = (targetPool[curPoolNum] - emitPos.position).normalized * projectileSpeed;
            neededRotation = Quaternion.LookRotation(targetPool[curPoolNum] - currentProjectile.transform.position);
        }
        currentProjectile.rotation = neededRotation;
        shotsFired++;
        if (curPoolNum < poolTotal - 1)
        {
            curPoolNum++;
        }
        else
        {
            curPoolNum = 0;
        }
    }

    public virtual void Reload()
    {
        isFiring = false;
        if (aniMaster != null)
        {
            aniMaster.SetBool("isFiring", false);
        }
        // Counts frame time; at the default 0.5, shooting resumes about half a second later.
        reloadTimer += Time.deltaTime;
        if (reloadTimer >= reloadDelay)
        {
            reloadTimer = 0;
            shotsFired = 0;
            isFiring = true;
            singlePlay = false;
        }
    }

    public virtual void Reset()
    {
        // Runs once per loss of target: tells HitBox TooFar and toggles it off and on.
        if (alreadyReset == false && isFiring == false)
        {
            HitBox.SendMessage("TooFar");
            HitBox.SetActive(false);
            HitBox.SetActive(true);
            alreadyReset = true;
        }
    }

    public virtual void Main()
    {
    }
}
