/*
 * Checks the loadout that floatReader puts on the jeep, the gunner's aiming and firing, the
 * turret's range tracking, and how JeepDamage and HealthVis take hits up to death. Prefab places
 * templates under an Assets holder made on first use and never activated, so only their copies
 * run. Level wires the jeep, the health HUD, the shaking camera and the loadout, then activates
 * them together. GameManager.current's Store calls choose what the loadout fits. Trigger callbacks
 * are called directly with colliders from Thing, and EngineHost then runs the frames that follow.
 */
using UnityEngine;
using Xunit;

/// <summary>The loadout and the jeep's guns; damage and death of the jeep.</summary>
public class JeepTests : Scene
{
    /// <summary>
    /// Both are per test: xUnit creates a new instance for each test, and assets is made on the
    /// first Prefab call.
    /// </summary>
    private GameObject assets, jeep;

    /// <summary>A prefab: an active object under an inactive holder, so only its copies run.</summary>
    private GameObject Prefab(string name, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        // ??= makes the holder on first use and reuses it afterwards.
        go.transform.parent = (assets ??= Make("Assets")).transform;
        return go;
    }

    private static Transform Child(GameObject parent, string name, float x = 0f, float y = 0f, float z = 0f)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go.transform;
    }

    /// <summary>
    /// A box collider on an object named and tagged after the given tag, placed in world space.
    /// </summary>
    private static Collider Thing(string tag, Vector3 at)
    {
        var go = new GameObject(tag) { tag = tag };
        go.transform.position = at;
        return Add<BoxCollider>(go);
    }

    /// <summary>The level: the jeep (parked: DrivingTests drive it), the health HUD and the loadout.</summary>
    private floatReader Level(GameObject gunner = null)
    {
        Controller();
        jeep = Make("Jeep", "Player");
        Add<Rigidbody>(jeep);
        Add<BoxCollider>(jeep);
        // Disabled so the jeep stays parked; these tests never drive it.
        Add<Jeep_Movement>(jeep).enabled = false;
        GameObject hud = Make("Health", "hpref");
        HealthVis health = Add<HealthVis>(hud);
        health.HealthPods = new[] { Add<Animator>(Child(hud, "Pod1").gameObject).gameObject, Add<Animator>(Child(hud, "Pod2").gameObject).gameObject };
        health.warningVis = Child(hud, "Warning").gameObject;
        health.DeathMenu = Make("DeathMenu");
        GameObject cam = Make("Flycam", "Flycam");
        Add<shakecam>(cam).PositionObj = Child(cam, "Shake", 0f, 1f);
        JeepDamage damage = Add<JeepDamage>(jeep);
        damage.HpObj = hud;
        damage.DeathMenu = health.DeathMenu;
        damage.JeepParts = new[] { Child(jeep, "Hood").gameObject };
        // The hood's collider starts disabled.
        Add<BoxCollider>(damage.JeepParts[0].gameObject).enabled = false;
        // The piece template sits under the holder and carries a Rigidbody.
        damage.PieceExplosion = Prefab("Piece");
        Add<Rigidbody>(damage.PieceExplosion);
        GameObject loader = Make("Loadout");
        floatReader reader = Add<floatReader>(loader);
        reader.Vehicle = jeep.transform;
        reader.Driver = Prefab("Driver");
        reader.Front_drivePos = Child(jeep, "DriverSeat", 0.5f, 1f, 1f);
        reader.Back_DrivePos = Child(jeep, "BackSeat", 0.5f, 1f, -1f);
        reader.Def_Position = Child(jeep, "Armour");
        reader.Def1 = Prefab("Plates");
        reader.Gunner1 = gunner;
        // The jeep, HUD, camera and loadout activate here, after every field linking them is set.
        foreach (GameObject go in new[] { jeep, hud, cam, loader }) go.SetActive(true);
        return reader;
    }

    /// <summary>A gunner prefab: WeaponHandlerOpt, its TargetFinder, a pool of two shots.</summary>
    private GameObject Gunner()
    {
        GameObject gun = Prefab("Gunner");
        WeaponHandlerOpt weapon = Add<WeaponHandlerOpt>(gun);
        weapon.emitPos = Child(gun, "Emit", 0f, 0.5f);
        weapon.emitDriverPos = Child(gun, "EmitDriverSide", -0.5f, 0.5f);
        weapon.trackingObj = Child(gun, "Turret");
        weapon.audiYo = Add<AudioSource>(gun);
        // The pool array has two empty slots, and poolTotal matches its length.
        weapon.thePool = new Rigidbody[2];
        weapon.poolTotal = 2;
        weapon.targetFinder = Prefab("Finder");
        Add<TargetFinder>(weapon.targetFinder);
        // The projectile template is tagged Projectile and has a ProjectileFX with a mesh child
        // and a spark child.
        GameObject shot = Prefab("Shot", "Projectile");
        weapon.projectile = Add<Rigidbody>(shot);
        Add<BoxCollider>(shot);
        ProjectileFX fx = Add<ProjectileFX>(shot);
        fx.rendObj = Child(shot, "Mesh").gameObject;
        fx.hitFX = Child(shot, "Spark").gameObject;
        return gun;
    }

    [Fact]
    public void SavedGunnerSitsOnTheJeepAndShootsAnEnemyInRange()
    {
        floatReader reader = Level(Gunner());
        // Storing 1 for the gunner makes the loadout put a copy of the gunner template on the
        // jeep.
        GameManager.current.StoreGunner2(1f);
        EngineHost.Run(0.5f);
        WeaponHandlerOpt weapon = reader.GunnerInst3.GetComponent<WeaponHandlerOpt>();
        Assert.Same(jeep.transform, weapon.transform.parent);
        // The gunner copy is parented to the jeep and sits at the back seat.
        Assert.Equal(reader.Back_DrivePos.position, weapon.transform.position);
        TargetFinder finder = weapon.HitBox.GetComponent<TargetFinder>();
        // The finder's tracker is the driver-side emit point.
        Assert.Same(weapon.emitDriverPos.gameObject, finder.Tracker);

        Collider enemy = Thing("Enemy", new Vector3(0f, 0f, 20f));
        GameObject body = Child(enemy.gameObject, "Body").gameObject;
        Add<EnemyAnim>(body).aniMaster = Add<Animator>(body);
        Add<OneHitEnemy>(enemy.gameObject).animObj = body;
        // The enemy is handed to the finder directly, and 0.3 seconds is enough for a shot to
        // leave the pool.
        finder.OnTriggerStay(enemy);
        EngineHost.Run(0.3f);
        Rigidbody shot = weapon.thePool[0];
        Assert.True(shot.gameObject.activeSelf);
        Vector3 aim = (enemy.transform.position + weapon.targetOffset - weapon.emitPos.position).normalized;
        // A dot product above 0.999 puts the shot within about 2.6 degrees of the line from
        // emitPos to the enemy plus targetOffset.
        Assert.True(Vector3.Dot(shot.velocity.normalized, aim) > 0.999f);

        ProjectileFX fx = shot.GetComponent<ProjectileFX>();
        // ProjectileFX.OnTriggerEnter returns a coroutine here, so it has to be started instead of
        // called.
        fx.StartCoroutine(fx.OnTriggerEnter(enemy));
        enemy.GetComponent<OneHitEnemy>().OnTriggerEnter(shot.GetComponent<Collider>());
        EngineHost.Run(1f);
        // One second later the enemy and its body are destroyed, the shot's mesh is hidden and the
        // weapon has no target.
        Assert.True(enemy == null && body == null && !fx.rendObj.activeSelf && !weapon.hasTarget);
        Assert.DoesNotContain("Exception", errors.ToString());
    }

    [Fact]
    public void DefendedJeepTakesAHitAndDiesOfTheNext()
    {
        Level();
        // Storing 1 for the defence puts the armour plates on.
        GameManager.current.StoreDef(1f);
        EngineHost.Frame();
        JeepDamage damage = jeep.GetComponent<JeepDamage>();
        HealthVis health = damage.HpObj.GetComponent<HealthVis>();
        Jeep_Movement drive = jeep.GetComponent<Jeep_Movement>();

        damage.OnTriggerEnter(Thing("geyser", Vector3.zero));
        // The geyser hit must leave 2 × 18 − 24 = 12 health and not kill the jeep.
        Assert.Equal(2 * 18f - 24f, health.currentHealth);
        Assert.False(drive.isDead || health.DeathMenu.activeSelf);

        damage.OnTriggerEnter(Thing("EnemyProjectile", Vector3.zero));
        // An enemy projectile then kills it: the jeep, the health HUD and the death menu all show
        // death, with one death counted.
        Assert.True(drive.isDead && drive.deathTally == 1f && health.isDead && health.DeathMenu.activeSelf);
        // The hood ends up under an object whose Rigidbody moves up at 5.
        Assert.Equal(5f, damage.JeepParts[0].transform.parent.GetComponent<Rigidbody>().velocity.y);
        Assert.DoesNotContain("Exception", errors.ToString());
    }

    [Fact]
    public void TurretDropsATargetThatLeavesRangeAndTakesItBack()
    {
        GameObject turret = Make("Turret");
        WeaponHandler weapon = Add<WeaponHandler>(turret);
        weapon.emitPos = Child(turret, "Emit", 0f, 0.5f);
        weapon.trackingObj = Child(turret, "Barrel");
        weapon.projectile = Add<Rigidbody>(Prefab("Bullet"));
        weapon.targetFinder = Prefab("Range");
        Add<TargetRanged>(weapon.targetFinder);
        turret.SetActive(true);
        // The test reads HitBox only after one frame has run.
        EngineHost.Frame();
        TargetRanged range = weapon.HitBox.GetComponent<TargetRanged>();
        Collider enemy = Thing("Enemy", new Vector3(3f, 0f, 3f));

        range.OnTriggerStay(enemy);
        EngineHost.Run(0.2f);
        // The enemy at (3, 0, 3) becomes the target, shots go out and the barrel turns right
        // toward it.
        Assert.True(weapon.hasTarget && weapon.shotsFired > 0f);
        Assert.True(weapon.trackingObj.forward.x > 0.1f);

        enemy.transform.position = new Vector3(0f, 0f, 20f);
        EngineHost.Run(0.2f);
        // At z 20 the enemy is still kept.
        Assert.Same(enemy.transform, weapon.currentTarget);

        enemy.transform.position = new Vector3(0f, 0f, 60f);
        EngineHost.Run(0.2f);
        // At z 60 it is dropped by both the weapon and TargetRanged, so the range limit lies
        // between 20 and 60 units.
        Assert.True(!weapon.hasTarget && weapon.currentTarget == null && range.currentTarget == null);

        enemy.transform.position = new Vector3(-3f, 0f, 3f);
        // Reported again at (-3, 0, 3), the enemy is picked up again.
        range.OnTriggerStay(enemy);
        EngineHost.Run(0.2f);
        Assert.Same(enemy.transform, weapon.currentTarget);
        Assert.DoesNotContain("Exception", errors.ToString());
    }
}
