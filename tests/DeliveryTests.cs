/*
 * Builds a delivery level from bare objects, parks the jeep at the goal with fixed air time, speed
 * and pizza count, and runs the engine host until the win screen shows the office button. Goal
 * builds the win screen and its WinLevel, and Deliver adds the GameManager values, the HUD and the
 * jeep, then sends the tip and starts the goal's trigger by hand. The facts then check each slot's
 * points, the medal, the cash paid and the saved values. The theory calls the slot methods
 * directly, without running the host.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Assembly_UnityScript;

/// <summary>The jeep reaches the goal; points, medal, cash and the saved progress.</summary>
public class DeliveryTests : Scene
{
    private static GameObject Part(string name, GameObject parent) => Make(name, parent: parent.transform);

    /// <summary>The win screen (inactive until the goal opens it) and the goal's trigger.</summary>
    private static WinLevel Goal(GameObject hud)
    {
        GameObject screen = Make("WinScreen");
        deliveredMenu menu = Add<deliveredMenu>(screen);
        menu.thisLevelString = "StoreOneDeliv_1";
        menu.txtpointlist = Enumerable.Range(0, 5).Select(i => new extrapoints()).ToArray();
        menu.prefabTxt = Part("PointText", screen);
        menu.pointSpawn = screen.transform;
        menu.delivSplash = Part("Splash", screen).transform;
        menu.blackbar = Part("Bar", screen).transform;
        menu.bronzeAnim = Add<Animator>(Part("Bronze", screen));
        menu.silverAnim = Add<Animator>(Part("Silver", screen));
        menu.goldAnim = Add<Animator>(Part("Gold", screen));
        menu.TipTextObj = Part("TipText", screen);
        menu.finalCash = Part("Cash", screen);
        menu.toOffice = Part("ToOffice", screen);
        menu.Restart = Part("Restart", screen);
        WinLevel goal = Add<WinLevel>(new GameObject("Goal"));
        goal.WinScreen = screen;
        goal.uiManager = hud;
        return goal;
    }

    /// <summary>
    /// A delivery level at GameLevel 2 (OneDeliv_1): the HUD earns the tip (450 by default), the jeep
    /// arrives after 95 s with 5 s of air, no deaths and the pizzas (3 by default): with the defaults
    /// 150 + 250 + 150 + 50 + 225 = 825 points.
    /// </summary>
    private deliveredMenu Deliver(float cash, float storedMedal, float tip = 450f, int pizzas = 3)
    {
        GameManager gm = Controller();
        gm.GameLevel = 2f;
        gm.CurrentCash = cash;
        gm.OneDeliv_1 = storedMedal;
        gm.numberOfPizzas = 8;
        GameObject hud = Make("HUD");
        LevelGUI gui = Add<LevelGUI>(hud);
        gui.MenuIconsOn = true;
        gui.TouchVisualizer = Part("Touch", hud);
        gui.BrakeVisualizer = Part("Brake", hud);
        gui.levelType = Part("LevelType", hud);
        gui.HealthGUI = Part("HealthGUI", hud);
        gui.skipButton = Part("SkipButton", Part("Skip", hud));
        (gui.TipVis = Part("TipVis", hud)).SetActive(true);
        Add<BonusCashVisualizer>(gui.TipVis).CashPopup = Part("CashPopup", hud);
        GameObject jeep = Make("Jeep", "Player");
        Add<Rigidbody>(jeep);
        Collider body = Add<BoxCollider>(jeep);
        Jeep_Movement drive = Add<Jeep_Movement>(jeep);
        drive.enabled = false; // parked at the goal with what it gathered: DrivingTests drive it
        drive.airTime = 5f;
        drive.LevelSpeed = 95f;
        drive.howManyPizzas = pizzas;
        WinLevel goal = Goal(hud);
        hud.SetActive(true);
        jeep.SetActive(true);

        EngineHost.Run(1f);
        hud.SendMessage("Tip", tip); // as the enemies killed on the way do
        // The tip leaves exactly one child under TipVis before the goal is reached.
        Assert.Single(gui.TipVis.transform.Cast<Transform>());
        // Starts the goal's trigger coroutine with the jeep's box collider, with no physics
        // contact involved.
        goal.StartCoroutine(goal.OnTriggerEnter(body));
        EngineHost.Run(0.5f);
        Assert.False(drive.canSteer);
        deliveredMenu menu = goal.WinScreen.GetComponent<deliveredMenu>();
        // The office button becomes active only at the end of the win screen's sequence, so the
        // next assert shows that the 25 seconds were enough.
        EngineHost.Run(25f, 0.05f);
        Assert.True(menu.toOffice.activeSelf);
        Assert.DoesNotContain("Exception", errors.ToString());
        return menu;
    }

    [Fact]
    public void DeliveryWinsSilverPaysItsCashAndSaves()
    {
        // Starts with 1000 cash and no stored medal: 825 points give silver (2), the cash rises by
        // 500 to 1500, and the saved text reads 1500, 2 and 5.
        deliveredMenu menu = Deliver(1000f, 0f);
        Assert.Equal(new[] { 150f, 250f, 150f, 50f, 225f }, menu.txtpointlist.Select(p => p.num));
        Assert.Equal(2f, menu.medalWon);
        Assert.True(menu.silverAnim.GetBool("win"));
        Assert.Equal(1500f, GameManager.current.CurrentCash);
        Assert.Equal("1500", Saved("aa").Trim());
        Assert.Equal("2", Saved("ao").Trim());
        Assert.Equal("5", Saved("op").Trim());
    }

    [Fact]
    public void DeliveryUnder250PointsStillWinsBronzeAndPaysItsCash()
    {
        // A 150 tip and 1 pizza: 150 - 50 + 150 + 50 - 100 = 200 points.
        deliveredMenu menu = Deliver(1000f, 0f, tip: 150f, pizzas: 1);
        Assert.Equal(200f, menu.txtpointlist.Sum(p => p.num));
        // 200 points is under 250 but still gives bronze (1), which pays 250: 1000 becomes 1250.
        Assert.Equal(1f, menu.medalWon);
        Assert.True(menu.bronzeAnim.GetBool("win"));
        Assert.Equal(1250f, GameManager.current.CurrentCash);
    }

    [Fact]
    public void ReplayOfAMedalDoesNotPayItTwice()
    {
        // The stored medal is already 2 and the same 825 points win silver again, so no cash is
        // added and the stored medal stays 2.
        Deliver(1000f, 2f);
        Assert.Equal(1000f, GameManager.current.CurrentCash);
        Assert.Equal(2f, GameManager.current.OneDeliv_1);
    }

    [Theory]
    [InlineData(20f, 0f, 1e6f, 2f, 0f, 250f, -50f, -100f, -50f, -100f)]
    [InlineData(0f, 900f, 1f, 0f, 9f, 0f, 500f, 250f, 50f, 450f)]
    public void SlotsClampTheirPoints(float air, float tip, float time, float deaths, float pizzas,
        float p1, float p2, float p3, float p4, float p5)
    {
        // A bare HUD without LevelGUI is enough here, because the screen is switched on by hand
        // and each slot method gets one value.
        WinLevel goal = Goal(Make("HUD"));
        goal.WinScreen.SetActive(true);
        goal.ThisMuchAir(air);
        goal.ThisMuchTip(tip);
        goal.ThisMuchSpeed(time);
        goal.ThisMuchDeath(deaths);
        goal.ThisMuchPizza(pizzas);
        deliveredMenu menu = goal.WinScreen.GetComponent<deliveredMenu>();
        Assert.Equal(new[] { p1, p2, p3, p4, p5 }, menu.txtpointlist.Select(p => p.num));
    }
}
