/*
 * Checks the enemy scripts in scenes built in code: a waypoint-following enemy jeep and its hit
 * points, a second waypoint jeep, a patrolling cage bot, the shielded boss tower with its energy
 * fixtures, and the walking tower's dead state. Live and Wheel create active children, and Shot
 * gives a tagged collider that the tests pass straight into OnTriggerEnter. Drive advances frames
 * while holding rigidbodies at ground height. Most tests end by expecting the error log to be
 * empty.
 */
using UnityEngine;
using Xunit;

/// <summary>Enemy vehicles, enemies on foot and bosses.</summary>
public class EnemyTests : Scene
{
    /// <summary>
    /// Make, then a world position, then activation; under a parent at the origin, the world
    /// position equals the local one.
    /// </summary>
    private static GameObject Live(string name, Vector3 position, string tag = "Untagged", Transform parent = null)
    {
        GameObject go = Make(name, tag, parent);
        go.transform.position = position;
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// A collider on an object named and tagged after the given tag; tests hand it straight to
    /// trigger callbacks instead of moving it into contact.
    /// </summary>
    private static Collider Shot(string tag) => Add<BoxCollider>(Live(tag, Vector3.zero, tag));

    private static Transform Wheel(GameObject car, float x, float z)
    {
        // Live sets a world position, so these offsets are local only because the car is still at
        // the origin when its wheels are made.
        GameObject wheel = Live("Wheel", new Vector3(x, 0f, z), parent: car.transform);
        Add<MeshRenderer>(wheel);
        return wheel.transform;
    }

    /// <summary>Frames with the ground under the body: no contacts in the stand-in, so the test holds it up.</summary>
    private static void Drive(Rigidbody body, float seconds)
    {
        // Steps are 1/60 s, so Drive(body, 0.02f) runs two frames (t = 0 and t ≈ 0.0167); after
        // each frame the vertical speed and the height are reset to zero, so gravity never drops
        // the body.
        for (float t = 0f; t < seconds; t += 1f / 60f)
        {
            EngineHost.Frame();
            body.velocity = new Vector3(body.velocity.x, 0f, body.velocity.z);
            body.transform.position = new Vector3(body.transform.position.x, 0f, body.transform.position.z);
        }
    }

    [Fact]
    public void EnemyJeepSteersTowardItsNextWaypointAndDiesAfterEnoughHits()
    {
        Add<tipMad>(Live("Tips", Vector3.zero, "TipTracker"));
        GameObject route = Live("Route", new Vector3(0f, 0f, 20f)); // wpoints[0], within reach at the start
        Transform waypoint = Live("Waypoint", new Vector3(40f, 0f, 80f), parent: route.transform).transform;
        // The car is made without activation, so every field below is set before its scripts wake
        // at SetActive.
        GameObject jeep = Make("Wider");
        Rigidbody body = Add<Rigidbody>(jeep);
        Wider_C car = Add<Wider_C>(jeep);
        WiderHp hp = Add<WiderHp>(jeep);
        car.frontWheels = new[] { Wheel(jeep, -1f, 1f), Wheel(jeep, 1f, 1f) };
        car.rearWheels = new[] { Wheel(jeep, -1f, -1f), Wheel(jeep, 1f, -1f) };
        car.wpContainer = route.transform; // two waypoints, fewer than NumberofWaypoints
        car.isAutomatic = true;
        hp.aniMaster = Add<Animator>(Live("Body", Vector3.zero, parent: jeep.transform));
        jeep.SetActive(true);

        Drive(body, 1f);
        Vector3 ahead = jeep.transform.InverseTransformPoint(waypoint.position);
        // After one second the route point 20 ahead has been passed; from about z 20 the bearing
        // to (40, 80) is atan2(40, 60), about 34 degrees, which lies inside the 20 to 60 range the
        // yaw must show.
        Assert.Equal(1, car.CurrentWP);
        Assert.InRange(jeep.transform.eulerAngles.y, 20f, 60f);
        // Seen from the car, the waypoint lies within 5 degrees of straight ahead and closer than
        // 60, so the car has turned toward it and closed in.
        Assert.InRange(Mathf.Atan2(ahead.x, ahead.z) * Mathf.Rad2Deg, -5f, 5f);
        Assert.True(ahead.z < 60f);
        // A positive y on the left front wheel means it is steered right, toward the waypoint.
        Assert.True(car.frontWheels[0].localRotation.y > 0f);

        // The last waypoint, reached in a bend: the car stops driving itself and creeps at 350.
        waypoint.position = jeep.transform.position + jeep.transform.right * 31f;
        // Up to 200 calls of two frames each, about 6.7 seconds, stopping as soon as isAutomatic
        // turns false; with the waypoint 31 units to the side, the car has to turn to reach it.
        for (int i = 0; i < 200 && car.isAutomatic; i++) Drive(body, 0.02f);
        // CurrentWP 2 is one past the last of the two waypoints.
        Assert.Equal(2, car.CurrentWP);
        Assert.Equal(350f, car.currentEnginePower);

        Collider shot = Shot("Projectile");
        // Six hits leave the car active; the seventh, from the same collider, deactivates it.
        for (int i = 0; i < 6; i++) hp.OnTriggerEnter(shot);
        Assert.True(jeep.activeSelf);
        hp.OnTriggerEnter(shot);
        Assert.False(jeep.activeSelf);
        // The body's Animator has been taken out from under the car, so it is left in the scene
        // with isDead set after the car goes inactive.
        Assert.Null(hp.aniMaster.transform.parent);
        Assert.True(hp.aniMaster.GetBool("isDead"));
        // An empty log means the whole run, death included, wrote no errors.
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void WaypointJeepLeavesItsRouteAtTheLastWaypointItHas()
    {
        // As in the test above, the route object counts as the first waypoint and its child at z
        // 80 as the second.
        GameObject route = Live("Route", new Vector3(0f, 0f, 20f));
        Live("Waypoint", new Vector3(0f, 0f, 80f), parent: route.transform);
        GameObject jeep = Make("WaypointJeep");
        Rigidbody body = Add<Rigidbody>(jeep);
        WaypointJeep car = Add<WaypointJeep>(jeep);
        car.frontWheels = new[] { Wheel(jeep, -1f, 1f), Wheel(jeep, 1f, 1f) };
        car.rearWheels = new[] { Wheel(jeep, -1f, -1f), Wheel(jeep, 1f, -1f) };
        car.audYo = Add<AudioSource>(jeep);
        car.wpContainer = route.transform;
        car.isAutomatic = true;
        jeep.SetActive(true);

        // At most 500 calls, about 16.7 seconds, stopping once the car stops driving itself at the
        // end of its route.
        for (int i = 0; i < 500 && car.isAutomatic; i++) Drive(body, 0.02f);
        Assert.Equal(2, car.CurrentWP);
        // 350 is the same creeping power that Wider_C ends at.
        Assert.Equal(350f, car.currentEnginePower);
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void CageBotPatrolsThenChasesWhenThePlayerComesNear()
    {
        // The player at z 300 starts far from the bot.
        GameObject player = Live("Jeep", new Vector3(0f, 0f, 300f), "Player");
        GameObject go = Make("CageBot");
        CageBot bot = Add<CageBot>(go);
        bot.controller = Add<CharacterController>(go);
        bot.animObj = Live("Anim", Vector3.zero, parent: go.transform);
        Animator anim = Add<Animator>(bot.animObj);
        bot.PlayerObj = player.transform;
        go.SetActive(true);

        EngineHost.Run(0.2f);
        // With the player far off, the bot is patrolling and its animator flag says so.
        Assert.Equal(caiState.patrol, bot.state);
        Assert.True(anim.GetBool("isPatrol"));

        // No script compares distanceToTarget with nearDistance: the scene sets isChasing.
        player.transform.position = new Vector3(0f, 0f, 5f);
        bot.isChasing = true;
        EngineHost.Run(0.2f);
        // 25 is 5 × 5: with the player 5 units along z from the origin, the expected value is a
        // squared distance.
        Assert.Equal(25f, bot.distanceToTarget);
        Assert.Equal(caiState.chasing, bot.state);
        Assert.True(anim.GetBool("isChasing"));
    }

    [Fact]
    public void BossShieldTakesNoDamageWhileUpAndTheFallenBossWinsTheLevel()
    {
        // The player carries JeepDamage so the test can read the iWONdamnit flag when the boss
        // falls.
        GameObject player = Live("Jeep", Vector3.zero, "Player");
        JeepDamage jeep = Add<JeepDamage>(player);
        // The shelf is never activated here; the attack object sits under it.
        GameObject shelf = Make("Prefabs");
        GameObject boss = Make("Tower");
        Add<BoxCollider>(boss);
        TowerAttacks tower = Add<TowerAttacks>(boss);
        TowerMoveAi legs = Add<TowerMoveAi>(boss);
        legs.animObj = Live("Anim", Vector3.zero, parent: boss.transform);
        Animator anim = Add<Animator>(legs.animObj);
        legs.PlayerObj = tower.PlayerObj = player.transform;
        tower.attacks = new[] { Live("Rocks", Vector3.zero, parent: shelf.transform) };
        tower.shieldIcon = Add<MeshRenderer>(Live("Icon", Vector3.zero));
        tower.shieldObj = Add<MeshRenderer>(Live("Shield", Vector3.zero));
        // The shield's collider is kept so the test can check that it goes on and off with the
        // shield.
        Collider shieldCollider = Add<BoxCollider>(tower.shieldObj.gameObject);
        tower.ShieldScalar = Live("ShieldBar", Vector3.zero).transform;
        tower.HealthScalar = Live("HealthBar", Vector3.zero).transform;
        tower.FakeScalar = Live("FakeBar", Vector3.zero).transform;
        tower.FixtureContainer = Live("Fixtures", Vector3.zero);
        for (int i = 0; i < 2; i++)
        {
            GameObject fixture = Live("Fixture", Vector3.zero, parent: tower.FixtureContainer.transform);
            Add<BoxCollider>(fixture);
            EnergyFixture energy = Add<EnergyFixture>(fixture);
            energy.aniMaster = Add<Animator>(fixture);
            // Each fixture gets the boss object as its CageTower.
            energy.CageTower = boss;
        }
        tower.warning = Live("Warning", Vector3.zero);
        tower.prompt = Live("Prompt", Vector3.zero);
        tower.victoryScr = Make("Victory");
        tower.explosions = new[] { Make("Boom") };
        tower.audyo = Add<AudioSource>(boss);
        // All of the boss's fields are set before it activates.
        boss.SetActive(true);

        EngineHost.Frame();
        // Skip is sent after the first frame; 2.5 seconds later the shield must be up.
        boss.SendMessage("Skip");
        EngineHost.Run(2.5f);
        Assert.True(tower.shieldActive);
        Assert.True(shieldCollider.enabled);
        Collider shot = Shot("Projectile"), other = Shot("Projectile");
        tower.OnTriggerEnter(shot);
        // A hit while the shield is up leaves Health at 100.
        Assert.Equal(100f, tower.Health);

        foreach (EnergyFixture energy in tower.FixtureContainer.GetComponentsInChildren<EnergyFixture>())
        {
            // Each fixture takes one hit, with half a second between them, and after both the
            // shield and its collider must be down.
            energy.OnTriggerEnter(shot);
            EngineHost.Run(0.5f);
        }
        Assert.False(tower.shieldActive);
        Assert.False(shieldCollider.enabled);
        tower.OnTriggerEnter(shot);
        tower.OnTriggerEnter(shot);
        // Two hits from the same collider bring Health from 100 to 96.
        Assert.Equal(96f, tower.Health);

        // Even i pass other and odd i pass shot, so no two hits in a row come from one collider;
        // these 24 hits must take Health from 96 to 0.
        for (int i = 0; i < 24; i++) tower.OnTriggerEnter(i % 2 == 0 ? other : shot);
        // One more frame, after which the victory screen, the explosion, the player's win flag and
        // the death animation flag must all be set.
        EngineHost.Frame();
        Assert.Equal(0f, tower.Health);
        Assert.True(tower.victoryScr.activeSelf);
        Assert.True(tower.explosions[0].activeSelf);
        Assert.True(jeep.iWONdamnit);
        Assert.True(anim.GetBool("isDead"));
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void DeadStateStopsTheWalkingTowerWhateverElseIsSet()
    {
        GameObject player = Live("Jeep", new Vector3(0f, 0f, 300f), "Player");
        GameObject go = Make("Tower");
        TowerMoveAi tower = Add<TowerMoveAi>(go);
        tower.controller = Add<CharacterController>(go);
        tower.animObj = Live("Anim", Vector3.zero, parent: go.transform);
        Animator anim = Add<Animator>(tower.animObj);
        tower.PlayerObj = player.transform;
        tower.isActive = true;
        go.SetActive(true);
        // CanMove, then Move; after one second the tower has covered about 10 units along z,
        // toward the player at z 300.
        go.SendMessage("CanMove");
        go.SendMessage("Move");

        EngineHost.Run(1f);
        Assert.Equal(aiState.walking, tower.state);
        Assert.InRange(go.transform.position.z, 9f, 11f);

        // The death animation sets isDead; the other flags stay as they were.
        tower.isDead = tower.isAngry = true;
        // A tenth of a second lets the dead state take hold before the resting position is
        // recorded.
        EngineHost.Run(0.1f);
        Vector3 fallen = go.transform.position;
        EngineHost.Run(1f);
        Assert.Equal(aiState.dead, tower.state);
        Assert.True(anim.GetBool("isDead"));
        // Over the next second the tower must not move at all, even though isAngry is also set.
        Assert.Equal(fallen, go.transform.position);
    }
}
