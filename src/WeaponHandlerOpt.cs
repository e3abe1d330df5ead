/*
 * Aims and fires pooled projectile rigidbodies at a target given through newTarget and cleared
 * through noTarget or a range check. Start spawns a scaled hit box at the emit point, sends it
 * this weapon and its tracking point, and creates the pool. Each FixedUpdate either eases the
 * tracker back to rest and resets the hit box once, or turns toward the target and steps a cycle
 * held in fields: BurstFiring waits btwShotDelay and sets isCharging, PrepareFire waits
 * chargeSpeed and starts Fire, and after burstSize shots Reload waits reloadDelay before the count
 * restarts. Fire takes projectiles from thePool in round-robin order through curPoolNum.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WeaponHandlerOpt : MonoBehaviour {
    public GameObject targetFinder;
    public GameObject HitBox;
    public Transform currentTarget;
    public Animator aniMaster;
    public Transform trackingObj;
    public Rigidbody projectile;
    /// <summary>
    /// Fire wraps curPoolNum at this value, while the length of thePool decides how many
    /// projectiles CreateProjectilePool makes.
    /// </summary>
    public int poolTotal;
    public Rigidbody[] thePool;
    public int curPoolNum;
    public Rigidbody currentProjectile;
    public bool isCharging;
    public float chargeTimer;
    public float chargeSpeed;
    public float burstSize;
    public float shotsFired;
    public float btwShotDelay;
    public float btwTimer;
    public float reloadDelay;
    private float reloadTimer;
    public bool isMelee;
    public Vector3 boundSize;
    public float attackRange;
    public float projectileSpeed;
    public float trackSpeed;
    public float projectileLife;
    public Transform emitPos;
    public Transform emitDriverPos;
    public Vector3 targetOffset;
    public bool isFiring;
    public bool hasTarget;
    public Quaternion restRotation;
    public float restSpeed;
    public bool alreadyReset;
    public AudioSource audiYo;
    public float pitchiness;
    public bool playOnce;
    public bool singlePlay;

    public WeaponHandlerOpt() {
        burstSize = 1;
        btwShotDelay = 0.1f;
        reloadDelay = 0.5f;
        // Used as the spawned hit box's local scale.
        boundSize = new Vector3(50, 10, 80);
        attackRange = 50;
        projectileSpeed = 200;
        trackSpeed = 10;
        projectileLife = 0.3f;
        targetOffset = new Vector3(0, 3, 0);
        restSpeed = 3;
        pitchiness = 0.1f;
    }

    public virtual void Start() {
        if(targetFinder != null)
        {
            // HitBox is made only when targetFinder is set, but Reset, CheckDistance, DriverSide
            // and GarageKillPlease all use it.
            HitBox = Object.Instantiate(targetFinder, emitPos.position , emitPos.rotation) as GameObject;
            HitBox.transform.localScale = boundSize;
            HitBox.SendMessage("MyWeapon", gameObject);
            HitBox.SendMessage("TrackHere", emitPos.gameObject);
        }
        if(trackingObj != null)
            restRotation = trackingObj.rotation;
        CreateProjectilePool();
    }

    public virtual void GarageKillPlease() {
        Rigidbody rb;
        int i = 0;
        int poolSize;
        for(poolSize = thePool.Length; i < poolSize; i++) {
            rb = thePool[i];
            rb.gameObject.SetActive(false);
        }
        HitBox.SetActive(false);
        gameObject.SetActive(false);
    }

    public virtual void CreateProjectilePool() {
        Rigidbody rb;
        int i = 0;
        int poolSize;
        for(poolSize = thePool.Length; i < poolSize; i++) {
            // Fills every slot already in thePool with an inactive copy at the emit point; an
            // empty array yields an empty pool.
            rb = Object.Instantiate(projectile, emitPos.position , emitPos.rotation) as Rigidbody;
            thePool[i] = rb;
            rb.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Raises the animator flag, waits 0.2 seconds, then moves shots and hit box tracking to the
    /// driver-side point; shots fired meanwhile still leave from the old point.
    /// </summary>
    public virtual IEnumerator DriverSide()
    {
        if(aniMaster != null)
            aniMaster.SetBool("isDriverSide" , true);
        yield return new WaitForSeconds(0.2f);//delay of gun rise
 
        if(emitDriverPos != null) {
            emitPos = emitDriverPos;
            HitBox.SendMessage("TrackHere", emitPos.gameObject);
        }
    }

    public virtual void newTarget(Transform targObj) {
        // Squared distance is compared with attackRange squared, so 50 means a radius of 50 units.
        if(Vector3.SqrMagnitude(targObj.position - transform.position) <= attackRange * attackRange) {
            currentTarget = targObj;
            hasTarget = true;
            isFiring = true;
        }
    }

    public virtual void noTarget() {
        currentTarget = null;
        hasTarget = false;
        // Clearing alreadyReset lets Reset run once more on the next target-less step.
        alreadyReset = false;
    }

    public virtual void FixedUpdate() {
        if(hasTarget == false) {
            if(trackingObj != null)
                trackingObj.rotation = Quaternion.Slerp(trackingObj.rotation, restRotation, Time.deltaTime * restSpeed);
            isFiring = false;
            Reset();
            if(aniMaster != null)
                aniMaster.SetBool("isFiring", isFiring);
        }
        else
        {
            if(currentTarget != null)
            {
                if(trackingObj != null)
                RotateTracker();
                // CheckDistance may drop the target, but the firing steps below still run in this
                // same step.
                CheckDistance();
            }
            if(shotsFired >= burstSize)
                Reload();
            else if(isCharging)
                PrepareFire();
            else
                BurstFiring();
        }
        if(isMelee)
            MeleeFy();
    }

    public virtual void CheckDistance() {
        // A target exactly at attackRange passes newTarget's check but is dropped here.
        if(Vector3.SqrMagnitude(currentTarget.position - transform.position) >= attackRange * attackRange)
        {
            HitBox.SendMessage("TooFar");
            noTarget();
        }
    }

    public virtual void RotateTracker() {
        // Zeroing the x and z components leaves a rotation about the y axis only, so the tracker
        // turns flat.
        Quaternion look = Quaternion.LookRotation(currentTarget.position - trackingObj.position);
        look.x = 0;
        look.z = 0;
        trackingObj.rotation = Quaternion.Slerp(trackingObj.rotation, look, Time.deltaTime * trackSpeed);
    }

    /// <summary>
    /// With playOnce off, each shot plays the sound at a random pitch, for example between 0.9 and
    /// 1.1; with it on, it plays once per burst until Reload clears singlePlay.
    /// </summary>
    public virtual void BurstFiring() {
        if(btwTimer >= btwShotDelay) {
            isCharging = true;
            btwTimer = 0;
            if(playOnce == false) {
                audiYo.pitch = Random.Range(1 - pitchiness, 1 + pitchiness);
                audiYo.Play();
            }
            else if(singlePlay == false) {
                audiYo.pitch = Random.Range(1 - pitchiness, 1 + pitchiness);
                audiYo.Play();
                singlePlay = true;
            }
        }
        else
            btwTimer += Time.deltaTime;
    }

    public virtual void PrepareFire() {
        if(chargeTimer >= chargeSpeed) {
            StartCoroutine(Fire());
            isCharging = false;
            chargeTimer = 0;
        }
        else
            chargeTimer += Time.deltaTime;
    }

    public virtual IEnumerator Fire() {
        Quaternion neededRotation = new Quaternion();
        if(aniMaster != null) {
            aniMaster.SetBool("isFiring", true);
            // With an animator, the projectile only appears 0.05 seconds after the firing flag is
            // pulsed.
            yield return new WaitForSeconds(0.05f);
            aniMaster.SetBool("isFiring", false);
        }
        currentProjectile = thePool[curPoolNum];
        currentProjectile.transform.position = emitPos.position;
        currentProjectile.transform.rotation = emitPos.rotation;
        currentProjectile.gameObject.SetActive(true);
        thePool[curPoolNum].SendMessage("Reset");
        if(isMelee == false) {
            if(currentTarget != null) {
                currentProjectile.velocity = ( currentTarget.position + targetOffset - emitPos.position ).normalized * projectileSpeed;
                neededRotation = Quaternion.LookRotation(( currentTarget.position + targetOffset - currentProjectile.transform.position ));
            }
            currentProjectile.rotation = neededRotation;
        }
        // A projectile with zero speed is parented under the hit box and moves with it.
        if(projectileSpeed == 0)
            currentProjectile.transform.parent = HitBox.transform;
        shotsFired += 1;
        // Example: with poolTotal 5 the index runs 0 to 4, then back to 0.
        if(curPoolNum < ( poolTotal - 1 ))
            curPoolNum++;
        else
            curPoolNum = 0;
    }

    public virtual void MeleeFy() {
        if(currentTarget != null)
            if(currentProjectile != null)
                currentProjectile.transform.position = emitPos.position;
    }

    public virtual void Reload() {
        isFiring = false;
        if(aniMaster != null)
            aniMaster.SetBool("isFiring", isFiring);
        // Runs each step once the burst is spent; after reloadDelay of accumulated time, 0.5 by
        // default, the shot count and sound flag reset.
        reloadTimer += Time.deltaTime;
        if(reloadTimer >= reloadDelay) {
            reloadTimer = 0;
            shotsFired = 0;
            isFiring = true;
            singlePlay = false;
        }
    }

    public virtual void Reset() {
        // Runs once per loss of target: the hit box is told the target is too far and switched off
        // and on again.
        if(alreadyReset == false)
            if(isFiring == false) {
                HitBox.SendMessage("TooFar");
                HitBox.SetActive(false);
                HitBox.SetActive(true);
                alreadyReset = true;
            }
    }

    public virtual void Main() {
    }
}
