// The host's part, and no more: builds the boot scene in the engine stand-in, runs frames until a
// level is loaded, and prints which one with the progress GameManager holds.
// Usage: dotnet run --project example [save folder]
using System;
using UnityEngine;

if (args.Length > 0) Application.persistentDataPath = args[0];

var controller = new GameObject("GameController") { tag = "GameController" };
controller.SetActive(false);
var manager = (GameManager)controller.AddComponent(typeof(GameManager));
AudioSource Source(string clip, float seconds)
{
    var source = (AudioSource)controller.AddComponent(typeof(AudioSource));
    source.clip = AudioClip.Create(clip, (int)(seconds * 44100), 1, 44100, false);
    return source;
}
manager.introAudio = Source("intro", 4f);
manager.loopAudio = Source("loop", 60f);
manager.cinematicAudio = Source("cinematic", 20f);
manager.mainMusicTrack = manager.loopAudio.clip;
manager.menuMusicTrack = AudioClip.Create("menu", 44100 * 60, 1, 44100, false);
manager.BossMusic = AudioClip.Create("boss", 44100 * 60, 1, 44100, false);
controller.SetActive(true);

var boot = new GameObject("Boot");
boot.AddComponent(typeof(SimulatetScene));

for (float t = 0f; t < 10f && Application.loadedLevel == 0 && !EngineHost.QuitRequested; t += 1f / 60f)
    EngineHost.Frame();

Console.WriteLine("Save folder: " + Application.persistentDataPath);
Console.WriteLine(Application.loadedLevel == 0 ? "No level was loaded." : "Level " + Application.loadedLevel + " was loaded.");
Console.WriteLine("Progress: cash " + manager.CurrentCash + ", game level " + manager.GameLevel +
    ", pizzas " + manager.numberOfPizzas + ", tower one " + manager.TowerOne);
