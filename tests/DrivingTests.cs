/*
 * Builds small Unity scenes in code and runs them frame by frame to check the player's jeep: touch
 * steering and braking, the touch marker, the tilt display and checkpoint respawns. Jeep and
 * TouchLevel put the objects together with their fields set before activation. Hold and Lift feed
 * Input.touches and advance EngineHost, and the tests then read the results from the jeep's fields
 * and transforms. LevelHudTests reuses Obj, and its tutorial test reuses Jeep.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Driving the jeep by touch, brakes and checkpoints.</summary>
public class DrivingTests : Scene
{
    /// <summary>
    /// Make followed by SetActive(true), for objects that need no fields set before they wake.
    /// </summary>
    internal static GameObject Obj(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = Make(name, tag, parent);
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// An active child with a MeshRenderer at local (x, 0, z); it serves as a wheel here and as a
    /// checkpoint in the respawn test.
    /// </summary>
    private static Transform Part(string name, Transform parent, float x, float z)
    {
        GameObject go = Obj(name, parent);
        Add<MeshRenderer>(go);
        go.transform.localPosition = new Vector3(x, 0f, z);
        return go.transform;
    }

    /// <summary>The level's jeep (tag "Player") with four wheels, as the scene's inspector sets it.</summary>
    internal static Jeep_Movement Jeep(Action<Jeep_Movement> inspector = null)
    {
        GameObject go = Make("Jeep", "Player");
        Jeep_Movement jeep = Add<Jeep_Movement>(go);
        Add<Rigidbody>(go).mass = 1500f;
        jeep.audYo = Add<AudioSource>(go);
        jeep.jeepCam = Obj("JeepCam");
        jeep.canSteer = true;
        // Index 0 of each pair is the left wheel (x = -1), and the steering asserts read that one;
        // front wheels sit at z 1.5, rear wheels at -1.5.
        jeep.frontWheels = new[] { Part("FL", go.transform, -1f, 1.5f), Part("FR", go.transform, 1f, 1.5f) };
        jeep.rearWheels = new[] { Part("RL", go.transform, -1f, -1.5f), Part("RR", go.transform, 1f, -1.5f) };
        // The callback runs before SetActive, so a test's field values (checkpoints, canSteer
        // false) are already set when the jeep's components wake.
        inspector?.Invoke(jeep);
        go.SetActive(true);
        return jeep;
    }

    /// <summary>A touch-steering level: controller, camera, touch prefabs and the jeep, one frame in.</summary>
    private static Jeep_Movement TouchLevel(Action<Jeep_Movement> inspector = null)
    {
        // SteerConfig 1 is the steering setting this touch level runs with, and it goes on the
        // controller before the jeep exists.
        Controller().SteerConfig = 1f;
        Add<Camera>(Obj("Camera", null, "MainCamera"));
        Prefabs prefabs = Add<Prefabs>(Obj("Prefabs"));
        prefabs.QuadTouch = Obj("QuadTouch").transform;
        Material look = Add<MeshRenderer>(Obj("Quad", prefabs.QuadTouch)).material;
        // The steering and braking markers share one material, taken from the quad under
        // QuadTouch.
        prefabs.SteerTouch = prefabs.BrakeTouch = look;
        Jeep_Movement jeep = Jeep(inspector);
        Add<TouchInputManager>(Obj("TouchVisualizer"));
        // One frame lets the components' Start methods run before the test puts a finger down.
        EngineHost.Frame();
        return jeep;
    }

    /// <summary>
    /// Every touch sits at y 360 with phase Moved, so the zones are told apart by x alone.
    /// </summary>
    private static Touch At(float x) => new Touch { position = new Vector2 { x = x, y = 360f }, phase = TouchPhase.Moved };

    // One finger stays at x for that many seconds (one frame at least), then lifts if asked.
    private static void Hold(float x, float seconds = 0f)
    {
        Input.touches = new[] { At(x) };
        // Max keeps at least one 60 Hz frame, so Hold(319) with no duration still runs 1/60 s.
        EngineHost.Run(Math.Max(seconds, 1f / 60f));
    }

    private static void Lift()
    {
        // The scripts see the finger gone only after an empty array and one frame.
        Input.touches = new Touch[0];
        EngineHost.Frame();
    }

    private static float ForwardSpeed(Jeep_Movement jeep) =>
        jeep.transform.InverseTransformDirection(jeep.GetComponent<Rigidbody>().velocity).z;

    [Fact]
    public void TouchOnTheLeftTurnsTheFrontWheelsLeftAndInTheMiddleBrakes()
    {
        Jeep_Movement jeep = TouchLevel();
        Hold(100f, 0.5f);
        // A quaternion y below -0.3 means a left turn of more than about 35 degrees (2·asin 0.3),
        // and both front wheels must show it.
        Assert.True(jeep.frontWheels[0].localRotation.y < -0.3f);
        Assert.True(jeep.frontWheels[1].localRotation.y < -0.3f);
        // After half a second the body itself has yawed left.
        Assert.True(jeep.transform.forward.x < 0f);

        float speed = ForwardSpeed(jeep);
        Assert.True(speed > 0f);
        // One second in the middle zone must take the jeep from forward to reverse and straighten
        // the wheels to under about 6 degrees.
        Hold(640f, 1f);
        Assert.True(ForwardSpeed(jeep) < 0f);
        Assert.True(Math.Abs(jeep.frontWheels[0].localRotation.y) < 0.05f);
        Lift();
        // Lifting the braking finger clears reverse.
        Assert.False(jeep.isReverse);
    }

    [Fact]
    public void TouchZonesMeetAQuarterInAndAFingerLiftedOnTheEdgeStopsSteering()
    {
        Jeep_Movement jeep = TouchLevel();
        // 319 still steers left and 320 already brakes into reverse, so the left boundary lies
        // between them; on the right, 960 is in the middle zone and 961 steers right.
        Hold(319f);
        Assert.True(jeep.steeredLeft);
        Hold(320f);
        Assert.False(jeep.steeredLeft);
        Assert.True(jeep.isReverse);
        Lift();
        Assert.False(jeep.isReverse);

        Hold(961f);
        Assert.True(jeep.steeredRight);
        // The finger slides back to 960, just inside the middle zone, and lifts there; after the
        // lift no right steering or reverse may remain, and targetX is back at 0.
        Hold(960f);
        Lift();
        Assert.False(jeep.steeredRight);
        Assert.False(jeep.isReverse);
        Assert.Equal(0f, jeep.targetX);

        // A swipe straight from one side to the other, lifted there.
        Hold(100f);
        // No frame lands in the middle zone between 100 and 1200, yet the single lift must clear
        // the steering flag of both sides.
        Hold(1200f);
        Lift();
        Assert.False(jeep.steeredLeft || jeep.steeredRight);
        Assert.Equal(0f, jeep.targetX);
    }

    [Fact]
    public void AHeldTouchShowsOneMarker()
    {
        GameObject go = Make("TouchVisualizer");
        TouchVisualizer visualizer = Add<TouchVisualizer>(go);
        visualizer.SteerTouch = Obj("SteerTouch");
        visualizer.minmaX = 3f;
        visualizer.TouchObjects = new GameObject[0];
        go.SetActive(true);
        Hold(100f, 0.5f);
        int markers = 0;
        // A foreach over a Transform visits direct children only, so this counts the markers
        // placed under the visualizer itself.
        foreach (Transform marker in go.transform) markers++;
        Assert.Equal(1, markers);
    }

    [Fact]
    public void TheTiltDisplayWaitsWhileTimeIsStopped()
    {
        Accel_SimpleDisplay display = Add<Accel_SimpleDisplay>(Obj("TiltDisplay"));
        // The tilt is 0.5 along x; the display gets half a second of stopped time, then half a
        // second at normal speed.
        Input.acceleration = new Vector3(0.5f, 0f, 0f);
        Time.timeScale = 0f;
        EngineHost.Run(0.5f);
        Time.timeScale = 1f;
        EngineHost.Run(0.5f);
        // The expected range is the one reached over the running half second alone.
        Assert.InRange(display.transform.localRotation.x, 0.15f, 0.25f);
    }

    [Fact]
    public void DyingPutsTheJeepBackAtItsLastCheckpointUntilThePizzasRunOut()
    {
        GameObject holder = Obj("Checkpoints");
        Add<MeshRenderer>(holder);
        Jeep_Movement jeep = TouchLevel(j =>
        {
            j.hasCheckpoints = true;
            j.CPholder = holder.transform;
            j.allCPs = new Transform[3];
            // Three checkpoints at z 0, 100 and 200 become the holder's children; allCPs is only
            // given a length of three here.
            for (int i = 0; i < 3; i++) Part("CP" + i, holder.transform, 0f, 100f * i);
            j.currentEnginePower = 0f;
            // The first death spends one of these two pizzas; the second death, with one left, no
            // longer respawns the jeep.
            j.howManyPizzas = 2;
            j.MenuGuy = Obj("HUD");
        });
        EngineHost.Run(1f);
        // At z 0 the jeep starts on CP0.
        Assert.Equal(0, jeep.curCPNum);

        jeep.transform.position = new Vector3(0f, 0f, 90f);
        EngineHost.Run(3f);
        // At z 90, CP1 is 10 away against 90 for CP0, so CP1 becomes current.
        Assert.Equal(1, jeep.curCPNum);
        jeep.transform.position = new Vector3(0f, 0f, 48f); // back, nearer the passed first one
        EngineHost.Run(3.5f);
        // At z 48, CP0 is nearer (48 against 52), yet the index stays 1: a passed checkpoint is
        // not given back.
        Assert.Equal(1, jeep.curCPNum);

        jeep.transform.position = new Vector3(0f, 0f, 130f);
        jeep.SendMessage("CheckPointDie");
        // Dying at z 130 puts the jeep back on CP1 at z 100 and spends one pizza.
        Assert.Equal(new Vector3(0f, 0f, 100f), jeep.transform.position);
        Assert.Equal(1, jeep.howManyPizzas);

        jeep.transform.position = new Vector3(0f, 0f, 130f);
        jeep.SendMessage("CheckPointDie");
        // With one pizza left the jeep stays where it died; a Cheesed message goes out that
        // nothing in this scene receives, and the test detects it through the logged error.
        Assert.Equal(new Vector3(0f, 0f, 130f), jeep.transform.position);
        Assert.Contains("SendMessage Cheesed has no receiver!", errors.ToString());
    }
}
