using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: an empty world, a fresh save folder, and the few builders a scene needs.
/// </summary>
public abstract class Scene : IDisposable
{
    protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "pizza-tests-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter errors = new StringWriter();
    private readonly TextWriter stderr = Console.Error;

    protected Scene()
    {
        EngineHost.Reset();
        GameManager.current = null;
        GameManCopySave.current = null;
        Prefabs.instance = null;
        Directory.CreateDirectory(saveDir);
        Application.persistentDataPath = saveDir;
        Console.SetError(errors);
    }

    public void Dispose()
    {
        Console.SetError(stderr);
        Directory.Delete(saveDir, true);
    }

    /// <summary>An inactive object, so the inspector's fields can be set before Awake.</summary>
    protected static GameObject Make(string name, string tag = "Untagged", Transform parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.SetActive(false);
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    protected static T Add<T>(GameObject go) where T : Component => (T)go.AddComponent(typeof(T));

    protected static AudioSource Source(GameObject go, float seconds)
    {
        AudioSource source = Add<AudioSource>(go);
        source.clip = AudioClip.Create("clip", (int)(seconds * 44100), 1, 44100, false);
        return source;
    }

    /// <summary>The boot scene's GameController: GameManager with its three sources and clips.</summary>
    protected static GameManager Controller(float introSeconds = 2f)
    {
        GameObject go = Make("GameController", "GameController");
        GameManager gm = Add<GameManager>(go);
        gm.introAudio = Source(go, introSeconds);
        gm.loopAudio = Source(go, 30f);
        gm.cinematicAudio = Source(go, 10f);
        gm.mainMusicTrack = gm.loopAudio.clip;
        gm.menuMusicTrack = AudioClip.Create("menu", 44100 * 20, 1, 44100, false);
        gm.BossMusic = AudioClip.Create("boss", 44100 * 20, 1, 44100, false);
        go.SetActive(true);
        return gm;
    }

    protected string Saved(string file) => File.ReadAllText(Path.Combine(saveDir, file));
}
