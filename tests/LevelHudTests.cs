/*
 * Checks LevelGUI's pause menu and time easing, the skip-intro flow across restarts, and the
 * tutorial's slowed steering lesson. Hud rebuilds a delivery level's HUD and player the way a
 * freshly loaded scene would. A test can therefore send Restart, rebuild, and see what the
 * GameManager, created once through Controller, carries into the next run. Results come from
 * Time.timeScale, positions and object states after EngineHost frames.
 */
using UnityEngine;
using Xunit;

/// <summary>The level's HUD and pause, the skip flow, and the tutorial.</summary>
public class LevelHudTests : Scene
{
    /// <summary>
    /// Reuses DrivingTests' helper: Make, then activation.
    /// </summary>
    private static GameObject Obj(string name, Transform parent = null, string tag = "Untagged") =>
        DrivingTests.Obj(name, parent, tag);

    /// <summary>A skip button under its box (with the collider it taps), shrunk by shrinkButton.</summary>
    private static GameObject SkipButton(Transform parent)
    {
        // The box comes from Make and is not activated here, so the skip button shows only when
        // something activates its box.
        GameObject box = Make("SkipBox", "Untagged", parent);
        Add<BoxCollider>(box);
        GameObject button = Obj("Skip", box.transform);
        shrinkButton shrink = Add<shrinkButton>(button);
        shrink.aniMaster = Add<Animator>(button);
        shrink.textObj = Obj("Text", button.transform);
        shrink.check = Obj("Check", button.transform);
        return button;
    }

    /// <summary>A delivery level's HUD with the player, as the scene sets them; Start runs on the next frame.</summary>
    private static LevelGUI Hud()
    {
        // The player is active at the origin, where the skip tests expect it before a skip.
        Obj("Player", null, "Player");
        GameObject go = Make("HUD");
        LevelGUI hud = Add<LevelGUI>(go);
        hud.HideableGUI = new GameObject[0];
        hud.levelType = Obj("LevelType", go.transform);
        hud.HealthGUI = Make("Health", "Untagged", go.transform);
        hud.TouchVisualizer = Obj("TouchVis", go.transform);
        hud.BrakeVisualizer = Obj("BrakeVis", go.transform);
        hud.skipButton = SkipButton(go.transform);
        hud.skipCheck = Make("SkipCheck", "Untagged", go.transform);
        hud.camManager = Obj("Cameras");
        hud.loadGoo = Make("Goo", "Untagged", go.transform);
        hud.PauseMenuObj = Make("Pause", "Untagged", go.transform);
        hud.PlacePosition = Obj("SkipTo").transform;
        // A skip moves the player to z 400.
        hud.PlacePosition.position = new Vector3(0f, 0f, 400f);
        go.SetActive(true);
        return hud;
    }

    [Fact]
    public void PausingFromTheHudStopsGameTimeAndResumingEasesItBack()
    {
        GameManager gm = Controller();
        LevelGUI hud = Hud();
        GameObject button = Obj("ResumeButton", hud.PauseMenuObj.transform);
        Add<PauseAnim>(hud.PauseMenuObj).PauseElements = new[] { button };
        // One second of play before pausing.
        EngineHost.Run(1f);

        hud.SendMessage("PauseMenu");
        EngineHost.Run(3f);
        // Three seconds after PauseMenu the time scale is under 0.01, and Time.time, which follows
        // it, barely moves over the next second.
        Assert.True(Time.timeScale < 0.01f);
        float before = Time.time;
        EngineHost.Run(1f);
        Assert.True(Time.time - before < 0.01f);
        // While paused, the resume button stands at 0.9 scale.
        Assert.Equal(0.9f, button.transform.localScale.x);
        hud.ConfigMenu = Obj("Config");
        // Each Volume call flips AudioLevel: the first gives 0 and the second gives 1 again.
        hud.Volume();
        Assert.Equal(0f, gm.AudioLevel);
        hud.Volume();
        Assert.Equal(1f, gm.AudioLevel);

        hud.SendMessage("Resume");
        // Resume hides the menu at once but eases time back: between 0.2 and 0.9 after half a
        // second, and above 0.99 after three more seconds.
        Assert.False(hud.PauseMenuObj.activeSelf);
        EngineHost.Run(0.5f);
        Assert.InRange(Time.timeScale, 0.2f, 0.9f);
        EngineHost.Run(3f);
        Assert.True(Time.timeScale > 0.99f);
    }

    [Fact]
    public void AnIntroIsSkippableOnlyOnARestartAndTheSkipThenHolds()
    {
        GameManager gm = Controller();
        LevelGUI hud = Hud();
        EngineHost.Frame();
        GameObject box = hud.skipButton.transform.parent.gameObject;
        // On a first run the skip box is hidden and the intro cannot be skipped.
        Assert.False(box.activeSelf);
        Assert.False(gm.isSkippable);

        hud.SendMessage("Restart");
        EngineHost.Frame();
        // Restart loads level 10; the HUD is then built again as that level would build it.
        Assert.Equal(10, Application.loadedLevel);
        hud = Hud();
        EngineHost.Frame();
        box = hud.skipButton.transform.parent.gameObject;
        Assert.True(box.activeSelf);
        // After a restart the box is shown, but the player has not moved yet.
        Assert.Equal(Vector3.zero, hud.PlayerObj.transform.position);

        hud.SendMessage("EnableSkip");
        // EnableSkip moves the player to PlacePosition and disables the box's collider.
        Assert.Equal(hud.PlacePosition.position, hud.PlayerObj.transform.position);
        Assert.False(box.GetComponent<Collider>().enabled);

        hud.SendMessage("Restart");
        EngineHost.Frame();
        hud = Hud();
        EngineHost.Frame();
        // After the next restart the new HUD puts the player at the skip point by itself, and
        // skipOn stays set on the GameManager.
        Assert.Equal(hud.PlacePosition.position, hud.PlayerObj.transform.position);
        Assert.True(gm.skipOn);
    }

    [Fact]
    public void TheSteeringLessonSlowsTimeUntilThePlayerTiltsAndFadeRestoresIt()
    {
        Controller();
        GameObject go = Make("Tutorial");
        TutorialIntroHandler tut = Add<TutorialIntroHandler>(go);
        // canSteer starts false, and the lesson must turn it on.
        tut.PlayerObj = DrivingTests.Jeep(j => j.canSteer = false).gameObject;
        tut.Vans = Make("Vans");
        tut.skipButton = SkipButton(go.transform);
        tut.SteeringTut = Make("SteerLesson", "Untagged", go.transform);
        tut.BrakingTut = Make("BrakeLesson", "Untagged", go.transform);
        tut.steerTouchTutorial = Make("TouchSteerLesson", "Untagged", go.transform);
        tut.brakeTouchTutorial = Make("TouchBrakeLesson", "Untagged", go.transform);
        DisplayAccelerometer prompt = Add<DisplayAccelerometer>(tut.SteeringTut);
        Add<MeshRenderer>(tut.SteeringTut);
        prompt.AnchorObj = Obj("Phone", tut.SteeringTut.transform).transform;
        // The tutorial object itself is the one the prompt fades.
        prompt.FadeObjs = new[] { go };
        go.SetActive(true);
        EngineHost.Frame();

        tut.SendMessage("SlowSteer");
        EngineHost.Run(3f);
        // Within three seconds SlowSteer brings time down to between 0.05 and 0.06, shows the
        // lesson and the vans, and enables steering.
        Assert.InRange(Time.timeScale, 0.05f, 0.06f);
        Assert.True(tut.SteeringTut.activeSelf);
        Assert.True(tut.Vans.activeSelf);
        Assert.True(tut.PlayerObj.GetComponent<Jeep_Movement>().canSteer);

        // A tilt of -0.6 on x answers the lesson: within half a second it closes, and three
        // seconds later time is back above 0.99.
        Input.acceleration = new Vector3(-0.6f, 0f, 0f);
        EngineHost.Run(0.5f);
        Assert.False(tut.SteeringTut.activeSelf);
        EngineHost.Run(3f);
        Assert.True(Time.timeScale > 0.99f);
    }
}
