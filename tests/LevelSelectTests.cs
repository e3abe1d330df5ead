/*
 * Builds an office scene around a LevelSelector with one Levelitem per entry in Names, then checks
 * what the menu does once TowerOne is won. The scene objects are made inactive and wired through
 * public fields, and some are set by reflection. They are switched on only after their fields are
 * set. The test sets GameManager progress before Build, so the values are in place when the menu
 * objects activate. It then checks which levels are locked, what name each one shows, and whether
 * PlayLevel loads a scene for a locked level and for an open one.
 */
using UnityEngine;
using Xunit;

/// <summary>The level select screen reads the progress, locks what is not reached and starts a level.</summary>
public class LevelSelectTests : Scene
{
    // In the order of GameManager.WhatLevelNow's marker, which indexes PotentialLevels.
    private static readonly string[] Names = {
        "TowerOne", "OneDeliv_1", "OneDeliv_2", "OneDeliv_3", "TowerTwo", "TwoDeliv_1", "TwoDeliv_2", "TwoDeliv_3",
        "TowerThree", "ThreeDeliv_1", "ThreeDeliv_2", "ThreeDeliv_3", "TowerFour", "FourDeliv_1", "FourDeliv_2",
        "FourDeliv_3", "TowerFive", "FiveDeliv_1", "FiveDeliv_2", "TowerSix", "SixDeliv_1", "SixDeliv_2",
        "SixDeliv_3", "SixDeliv_4", "TowerSeven" };

    /// <summary>
    /// Make returns an inactive object. This helper switches it on at once, for parts that need no
    /// fields set first.
    /// </summary>
    internal static GameObject On(string name, Transform parent = null)
    {
        GameObject go = Make(name, "Untagged", parent);
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// The TextMesh and TextHere components are added while the object is still inactive, so both
    /// exist before it starts. Shown later reads back whatever the menu wrote into the TextMesh.
    /// </summary>
    internal static GameObject Text(string name, Transform parent = null)
    {
        GameObject go = Make(name, "Untagged", parent);
        Add<TextMesh>(go);
        Add<TextHere>(go);
        go.SetActive(true);
        return go;
    }

    internal static string Shown(GameObject text) => text.GetComponent<TextMesh>().text;

    /// <summary>
    /// Each material gets its own texture. Build uses four per level for medals and three for
    /// towers.
    /// </summary>
    private static Material[] Mats(int n)
    {
        var mats = new Material[n];
        for (int i = 0; i < n; i++) mats[i] = new Material { mainTexture = new Texture() };
        return mats;
    }

    private LevelSelector menu;
    private readonly Levelitem[] levels = new Levelitem[Names.Length];

    /// <summary>
    /// The office root is activated last, after every level object and every array is filled, so
    /// the LevelSelector starts with complete colliderList and PotentialLevels arrays.
    /// </summary>
    private void Build()
    {
        GameObject go = Make("Office");
        menu = Add<LevelSelector>(go);
        // Each name must match a public LevelSelector field. GetField returns null for an unknown
        // name, so a renamed field makes SetValue throw here.
        foreach (string f in new[] { "BackButton", "LvlSelectButton", "NewspaperButton", "loadGoo", "newsGoo", "textPopup", "missionText", "MainCamMv", "scrollerObject" })
        {
            GameObject part = Make(f);
            typeof(LevelSelector).GetField(f).SetValue(menu, part);
        }
        // Levelselection passes its messages along to the objects in sendees, which here is only
        // the HitFixer.
        GameObject hits = On("HitFixer");
        Add<HitFixer>(hits);
        menu.Levelselection = On("Levelselection");
        Add<PassAlongMessage>(menu.Levelselection).sendees = new[] { hits };
        menu.preVisMesh = Make("PreVis");
        var previs = Add<meshPerLevel>(menu.preVisMesh);
        previs.shadeQuad = Make("Shade");
        previs.LevelPrevis = new GameObject[Names.Length];
        menu.colliderList = new Collider[Names.Length];
        menu.PotentialLevels = new GameObject[Names.Length];

        // One name text, medal and icon are shared by all levels. The icon is a child of IconAnim,
        // which gets the Animator.
        GameObject nameText = Text("LevelName"), medal = On("Medal"), icon = On("Icon", On("IconAnim").transform);
        Add<MeshRenderer>(medal);
        Add<IconSwapMat>(medal);
        Add<MeshRenderer>(icon);
        Add<IconSwapTex>(icon);
        Add<Animator>(icon.transform.parent.gameObject);
        Material locked = Mats(1)[0];
        // The same index i addresses Names, levels, colliderList, PotentialLevels and LevelPrevis.
        // ActualLevelNumber is i + 1, so TowerOne is 1 and OneDeliv_3 is 4.
        for (int i = 0; i < Names.Length; i++)
        {
            GameObject level = Make(Names[i]);
            Add<MeshRenderer>(level);
            menu.colliderList[i] = Add<BoxCollider>(level);
            Levelitem item = levels[i] = Add<Levelitem>(level);
            item.ActualLevelNumber = i + 1;
            // The name prefix decides the kind: seven towers and eighteen deliveries among the 25
            // names.
            item.isDelivery = !Names[i].StartsWith("Tower");
            item.NameString = Names[i];
            item.thisTexture = new Texture();
            item.lockedMat = locked;
            item.MedalMats = Mats(4);
            item.TowerMats = Mats(3);
            item.MenuManager = go;
            item.NameObj = nameText;
            item.MedalIcon = medal;
            item.LevelIcon = icon;
            item.MapMedalIcon = On("MapMedal", level.transform);
            Add<MeshRenderer>(item.MapMedalIcon);
            Add<IconSwapMat>(item.MapMedalIcon);
            item.camObject = menu.MainCamMv;
            item.camTarget = On("CamTarget", On("CamSpot").transform).transform;
            item.ScrollbarObj = On("Scrollbar").transform;
            item.ThumbObj = On("Thumb").transform;
            item.LastTriggerChecker = hits;
            item.missionText = Text("Mission");
            item.tipsText = Text("Tips");
            level.SetActive(true);
            // Each level object is also stored in the LevelSelector field that has the same name
            // as the level.
            typeof(LevelSelector).GetField(Names[i]).SetValue(menu, level);
            menu.PotentialLevels[i] = level;
            previs.LevelPrevis[i] = On("Previs" + i);
        }
        go.SetActive(true);
    }

    [Fact]
    public void TowerOneWonOpensItsDeliveriesAndALockedLevelDoesNotStart()
    {
        GameManager gm = Controller();
        gm.TowerOne = 1f;
        Build();
        // Only TowerOne is non-zero, so the first unplayed entry is OneDeliv_1 at index 1.
        EngineHost.Run(1f);
        Assert.Equal(1, menu.nextLevel);
        Assert.True(menu.LvlSelectButton.activeSelf);

        menu.SendMessage("LevelSelectMode");
        EngineHost.Run(1.5f);
        Assert.True(levels[0].alreadyWon);
        // Indices 1 to 4 are OneDeliv_1 to OneDeliv_3 and TowerTwo. Everything from TwoDeliv_1
        // onward stays locked.
        for (int i = 1; i <= 4; i++) Assert.False(levels[i].isLockedbool);
        for (int i = 5; i < Names.Length; i++) Assert.True(levels[i].isLockedbool);
        Assert.Equal("OneDeliv_1", Shown(levels[1].NameObj));

        // A "Trigger"-tagged collider entering a level's collider is what selects that level.
        GameObject trigger = Make("Trigger", "Trigger");
        Collider pointer = Add<BoxCollider>(trigger);
        // levels[5] is TwoDeliv_1, which is locked, so PlayLevel loads no scene and GameLevel
        // reads 1, not 6.
        levels[5].OnTriggerEnter(pointer);
        menu.SendMessage("PlayLevel");
        EngineHost.Run(0.5f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1f, gm.GameLevel);

        // levels[3] is OneDeliv_3 with ActualLevelNumber 4, so GameLevel becomes 4 and scene 4
        // loads.
        levels[3].OnTriggerEnter(pointer);
        Assert.Equal("OneDeliv_3", Shown(levels[3].NameObj));
        menu.SendMessage("PlayLevel");
        EngineHost.Run(0.5f);
        Assert.Equal(4f, gm.GameLevel);
        Assert.Equal(4, Application.loadedLevel);
    }
}
