/*
 * Checks on the GameController that the intro music hands over to the loop and that a set time
 * scale eases back up. It also checks that two pause taps stop and restart time. A second test
 * picks tilt steering on the config screen and follows it to the garage scene load.
 */
using UnityEngine;
using Xunit;

/// <summary>Music and time scale on the GameController, and the steering setup.</summary>
public class SettingsTests : Scene
{
    [Fact]
    public void IntroHandsOverToTheLoopAndTimeEasesBack()
    {
        // The intro clip lasts 2 seconds, so the loop is still silent at 1.5 seconds and playing
        // by 2.5 seconds.
        GameManager gm = Controller(introSeconds: 2f);
        EngineHost.Frame();
        gm.SendMessage("StartMusic");
        EngineHost.Run(1.5f);
        Assert.True(gm.introAudio.isPlaying);
        Assert.False(gm.loopAudio.isPlaying);
        EngineHost.Run(1f);
        Assert.True(gm.loopAudio.isPlaying);
        Assert.Same(gm.mainMusicTrack, gm.loopAudio.clip);

        // The scale drops to 0.1 at once, then climbs a little each frame until it reaches 1
        // within 3 seconds.
        gm.SendMessage("TimeScaleSet", 1f);
        Assert.Equal(0.1f, Time.timeScale);
        EngineHost.Frame();
        Assert.InRange(Time.timeScale, 0.11f, 0.99f);
        EngineHost.Run(3f);
        Assert.InRange(Time.timeScale, 0.99f, 1f);

        // pauseTest's two taps: the GameController does not ease a scale of 0.
        pauseTest pause = Add<pauseTest>(new GameObject("PauseButton"));
        pause.SendMessage("Pause");
        EngineHost.Frame();
        Assert.Equal(0f, Time.timeScale);
        pause.SendMessage("Pause");
        EngineHost.Frame();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ChoosingTiltSteeringStoresZeroAndLoadsTheGarage()
    {
        GameManager gm = Controller();
        // SteerConfig starts at 1, so the 0 read later can only have come from AccCheck.
        gm.SteerConfig = 1f;
        GameObject screen = Make("Config");
        ConfigManager config = Add<ConfigManager>(screen);
        config.SteeringOptions = new GameObject("SteeringOptions");
        config.BackButton = Make("Back");
        config.AccelMenu = Make("AccelMenu");
        config.TouchMenu = Make("TouchMenu");
        config.LoadingPop = Make("Loading");
        screen.SetActive(true);
        EngineHost.Frame();

        // Accel swaps the steering options for the accel menu and the back button.
        screen.SendMessage("Accel");
        Assert.True(config.AccelMenu.activeSelf && config.BackButton.activeSelf);
        Assert.False(config.SteeringOptions.activeSelf);
        screen.SendMessage("AccCheck");
        Assert.Equal(0f, gm.SteerConfig);
        Assert.True(config.LoadingPop.activeSelf);
        // The load comes between 1.4 and 1.6 seconds after AccCheck.
        EngineHost.Run(1.4f);
        Assert.Equal(0, Application.loadedLevel);
        EngineHost.Run(0.2f);
        Assert.Equal(4, Application.loadedLevel);
        Assert.Empty(errors.ToString());
    }
}
