/*
 * Stores values in GameManager with SendMessage, saves them, resets the engine and loads them into
 * a new manager. It also asks GameManager questions. The manager replies with SendMessage to the
 * GameObject passed as the argument, and Asker records each reply. Because the tests read the
 * replies right after asking, the replies must arrive during the SendMessage call.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Progress saved and loaded, and the answers GameManager gives from it.</summary>
public class ProgressTests : Scene
{
    /// <summary>Stands for the menus that ask the GameController: keeps each answer it gets.</summary>
    private class Asker : MonoBehaviour
    {
        /// <summary>
        /// Replies are kept in the order they arrive. The int from ThisLevelNext is widened to
        /// float.
        /// </summary>
        public readonly List<(string, float)> got = new List<(string, float)>();
        public void ThisLevelNext(int num) => got.Add(("ThisLevelNext", num));
        public void MedalCheck(float num) => got.Add(("MedalCheck", num));
        public void ThisPizzaCap(float num) => got.Add(("ThisPizzaCap", num));
    }

    private static Asker Ask(GameManager gm, string question)
    {
        // Each question gets a new asker, so got holds only that question's replies.
        var asker = Add<Asker>(new GameObject("Asker"));
        gm.SendMessage(question, asker.gameObject);
        return asker;
    }

    [Fact]
    public void SavedProgressLoadsIntoAFreshManager()
    {
        GameManager gm = Controller();
        gm.SendMessage("StoreCash", 1234.5f);
        // The message names differ from the fields: StoreGunner2 fills Hire_2, StoreDef fills
        // Defense and StoreSteer fills SteerConfig.
        gm.SendMessage("StoreGunner2", 1f);
        gm.SendMessage("StoreDef", 2f);
        gm.SendMessage("StoreTowerThree", 1f);
        gm.SendMessage("StoreSixDeliv_4", 2f);
        gm.SendMessage("StoreSteer", 1f);
        gm.SendMessage("StoreVolume", 0.5f);
        gm.SendMessage("StorePizza", 3);
        gm.SendMessage("SetGameLevel", 6f);
        gm.SendMessage("SaveAllFiles");

        // Resetting the world and clearing GameManager.current leaves only the save files to carry
        // the values into the new manager.
        EngineHost.Reset();
        GameManager.current = null;
        GameManager fresh = Controller();
        fresh.SendMessage("LoadAllFiles");
        Assert.Equal(1234.5f, fresh.CurrentCash);
        Assert.Equal(1f, fresh.Hire_2);
        Assert.Equal(2f, fresh.Defense);
        Assert.Equal(1f, fresh.TowerThree);
        Assert.Equal(2f, fresh.SixDeliv_4);
        Assert.Equal(1f, fresh.SteerConfig);
        Assert.Equal(0.5f, fresh.AudioLevel);
        Assert.Equal(3, fresh.numberOfPizzas);
        Assert.Equal(6f, fresh.GameLevel);
        Assert.Empty(errors.ToString());
        // Every reader is closed again: each file can be opened for writing alone.
        foreach (string file in Directory.GetFiles(saveDir))
            new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
    }

    [Fact]
    public void ALowerDeliveryScoreIsNotStored()
    {
        GameManager gm = Controller();
        gm.SendMessage("StoreTwoDeliv_3", 3f);
        // The second score, 2, is lower than the stored 3, so it is dropped.
        gm.SendMessage("StoreTwoDeliv_3", 2f);
        Assert.Equal(3f, gm.TwoDeliv_3);
    }

    [Fact]
    public void WhatLevelNowMarksTheFirstUnplayedEntry()
    {
        GameManager gm = Controller();
        gm.TowerOne = 1f;
        gm.OneDeliv_1 = 2f;
        gm.OneDeliv_3 = 3f; // played out of turn: the unplayed OneDeliv_2 before it counts
        Assert.Equal(new[] { ("ThisLevelNext", 2f) }, Ask(gm, "WhatLevelNow").got);
    }

    [Fact]
    public void CheckMedalSendsTheDeliveryOfTheLevelBeforeGameLevel()
    {
        GameManager gm = Controller();
        // Each score names its slot: 21 is TwoDeliv_1 and 33 is ThreeDeliv_3.
        float[] scores = { 11, 12, 13, 21, 22, 23, 31, 32, 33 };
        (gm.OneDeliv_1, gm.OneDeliv_2, gm.OneDeliv_3) = (scores[0], scores[1], scores[2]);
        (gm.TwoDeliv_1, gm.TwoDeliv_2, gm.TwoDeliv_3) = (scores[3], scores[4], scores[5]);
        (gm.ThreeDeliv_1, gm.ThreeDeliv_2, gm.ThreeDeliv_3) = (scores[6], scores[7], scores[8]);
        var sent = new List<(float, float)>();
        // The marker is GameLevel - 1. For example, GameLevel 6 gives marker 5, which is
        // TwoDeliv_1, so the medal sent is 21.
        for (int level = 1; level <= 13; level++)
        {
            gm.GameLevel = level;
            foreach ((string _, float medal) in Ask(gm, "CheckMedal").got) sent.Add((level, medal));
        }
        // Markers 1-3, 5-7 and 9-11 (GameLevel - 1) name the deliveries; 0, 4, 8 and 12 send nothing.
        Assert.Equal(new (float, float)[] { (2, 11), (3, 12), (4, 13), (6, 21), (7, 22), (8, 23), (10, 31), (11, 32), (12, 33) }, sent);
    }

    [Fact]
    public void PizzaCapFollowsDefense()
    {
        GameManager gm = Controller();
        var caps = new List<(string, float)>();
        // Defense 0, 1, 2 and 3 give caps 3, 5, 7 and 10. Defense 1.5 gives no reply, which is why
        // there are only four entries for five values.
        foreach (float defense in new[] { 0f, 1f, 2f, 3f, 1.5f })
        {
            gm.SendMessage("StoreDef", defense);
            caps.AddRange(Ask(gm, "WhatPizzaCap").got);
        }
        Assert.Equal(new[] { ("ThisPizzaCap", 3f), ("ThisPizzaCap", 5f), ("ThisPizzaCap", 7f), ("ThisPizzaCap", 10f) }, caps);
    }
}
