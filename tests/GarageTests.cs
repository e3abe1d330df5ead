/*
 * Drives the garage scene in code: buying a gunner, failing to buy one, selling it, and leaving
 * the garage for the office or the next delivery. Build wires a GarageHandler, the jeep's
 * floatReader and one gunner item priced at 200. Each test first creates the GameController
 * through Controller, so the garage reads its cash and hire values. Messages sent to the handler
 * play the part of button presses, and results are read from shown texts, GameManager fields and
 * saved values.
 */
using UnityEngine;
using Xunit;
using static LevelSelectTests;

/// <summary>The garage buys and sells gunners against the cash the GameController holds.</summary>
public class GarageTests : Scene
{
    /// <summary>
    /// These are set by Build; xUnit makes a new class instance for each test, so they never carry
    /// over between tests.
    /// </summary>
    private GarageHandler garage;
    private UpgradeItem item;
    private Collider pointer;

    private static GameObject Icon(string name)
    {
        // The icon sits under an "Anim" parent that carries the Animator, and the icon itself gets
        // the renderer and IconSwapTex.
        GameObject icon = On(name, On(name + "Anim").transform);
        Add<Animator>(icon.transform.parent.gameObject);
        Add<MeshRenderer>(icon);
        Add<IconSwapTex>(icon);
        return icon;
    }

    private static gooElement Goo(string name)
    {
        GameObject panel = On(name);
        Add<PassAlongMessage>(panel);
        // SellButton is the only member made with Make instead of On, and the failed-buy test
        // expects it to be still inactive.
        return new gooElement {
            Goobj = panel, SellButton = Make(name + "Sell"), BuyingBar = On(name + "Bar"), UpgTextureObj = Icon(name + "Tex"),
            CostText = Text(name + "Cost", On(name + "CostAt").transform), BUYBUTTON = Add<BoxCollider>(On(name + "Buy")) };
    }

    private static Upgrade Slot(string name)
    {
        GameObject pos = On(name);
        // The slot's install position is its own transform.
        Add<UpgradeVisualizer>(pos).installPosition = pos.transform;
        return new Upgrade { UpgPos = pos };
    }

    /// <summary>The garage scene: the handler (tagged MenuMan), the jeep's floatReader and one gunner for sale at 200.</summary>
    private void Build()
    {
        GameObject go = Make("Garage", "MenuMan");
        garage = Add<GarageHandler>(go);
        // Every public GameObject, gooElement and Upgrade field of GarageHandler gets a fresh
        // object named after the field, so none of them is left null; fields of other types are
        // set below.
        foreach (var f in typeof(GarageHandler).GetFields())
        {
            if (f.FieldType == typeof(GameObject)) f.SetValue(garage, Make(f.Name));
            if (f.FieldType == typeof(gooElement)) f.SetValue(garage, Goo(f.Name));
            if (f.FieldType == typeof(Upgrade)) f.SetValue(garage, Slot(f.Name));
        }
        garage.animMaster = Add<Animator>(go);
        // Set after the loop, so this cash display replaces whatever the loop put into CashObj.
        garage.CashObj = Make("Cash");
        Add<TextMesh>(garage.CashObj);
        Add<TextHere>(garage.CashObj);
        Add<AskforMoney>(garage.CashObj);
        garage.CashObj.SetActive(true);
        garage.Dscalar = On("Damage", Text("DamageName").transform).transform;
        garage.Fscalar = On("Rate", Text("RateName").transform).transform;
        // The handler activates only once all its fields are in place.
        go.SetActive(true);

        GameObject gunner = On("Gunner");
        Add<garageKillMe>(gunner);
        GameObject preview = On("Preview");
        Add<MeshRenderer>(preview);
        Add<ColorChange>(preview).matObj = preview;

        GameObject jeep = Make("Jeep");
        floatReader reader = Add<floatReader>(jeep);
        reader.IsInGarage = true;
        reader.Vehicle = jeep.transform;
        reader.Driver = On("Driver");
        reader.Gunner1 = gunner;
        // Both front seats share one transform.
        reader.Front_drivePos = reader.Front_PassPos = On("Seat").transform;
        jeep.SetActive(true);

        GameObject it = Make("GunnerItem");
        Add<BoxCollider>(it);
        item = Add<UpgradeItem>(it);
        // A price of 200 against the default balance of 500 leaves 300 after a purchase, as the
        // first test checks.
        item.Price = 200f;
        item.floNum = 1f;
        item.NameString = "GUNNER";
        item.PreVis = preview;
        item.actualUpgrade = gunner;
        item.UpgIcon = Icon("UpgIcon");
        item.GarageObj = go;
        item.NameObj = Text("Name");
        item.PriceObj = Text("Price");
        item.LastTriggerChecker = On("HitFixer");
        Add<HitFixer>(item.LastTriggerChecker);
        it.SetActive(true);
        // A collider tagged Trigger that the tests pass to the item's OnTriggerEnter as the
        // selecting touch.
        pointer = Add<BoxCollider>(Make("Pointer", "Trigger"));
    }

    private void OpenFrontSeat()
    {
        garage.SendMessage("Gunner");
        garage.SendMessage("HereFP");
        // 1.5 seconds lets the front-seat view open before the item is selected.
        EngineHost.Run(1.5f);
    }

    [Fact]
    public void BuyingAGunnerAndGoingToTheOfficeStoresAndSavesIt()
    {
        GameManager gm = Controller();
        Build();
        EngineHost.Run(0.5f);
        // With no cash set, the controller starts the garage at 500.
        Assert.Equal("500", Shown(garage.CashObj));
        OpenFrontSeat();
        item.OnTriggerEnter(pointer);
        Assert.Equal("200", Shown(item.PriceObj));
        // Buy installs a clone of the gunner in the front-seat slot and shows 500 − 200 = 300.
        garage.SendMessage("Buy");
        Assert.True(garage.GunfpUpg.isInstalled);
        Assert.Equal("Gunner(Clone)", garage.GunfpUpg.UpgObj.name);
        Assert.Equal("300", Shown(garage.CashObj));

        garage.SendMessage("ToOffice");
        EngineHost.Run(0.5f);
        // ToOffice loads level 3 and hands the garage's cash and hire back to the controller,
        // which stores them under "aa" and "ab".
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(300f, gm.CurrentCash);
        Assert.Equal(1f, gm.Hire_1);
        Assert.Equal("300", Saved("aa").Trim());
        Assert.Equal("1", Saved("ab").Trim());
    }

    [Fact]
    public void BuyingWithoutEnoughCashChangesNothing()
    {
        GameManager gm = Controller();
        gm.CurrentCash = 100f;
        Build();
        EngineHost.Run(0.5f);
        OpenFrontSeat();
        item.OnTriggerEnter(pointer);
        garage.SendMessage("Buy");
        // 100 is below the 200 price, so the cash, the slot and the sell button all stay as they
        // were.
        Assert.Equal(100f, garage.CurMoney);
        Assert.False(garage.GunfpUpg.isInstalled);
        Assert.False(garage.GunnerGUIFP.SellButton.activeSelf);
        Assert.Equal("100", Shown(garage.CashObj));
    }

    [Fact]
    public void SellingTheRebuiltGunnerRemovesItAndRefundsItsPrice()
    {
        GameManager gm = Controller();
        gm.CurrentCash = 300f;
        gm.Hire_1 = 1f;
        Build();
        EngineHost.Run(0.5f);
        // Starting with Hire_1 at 1 makes the garage rebuild the gunner by itself, and the slot's
        // cost text shows its price.
        GameObject installed = garage.GunfpUpg.UpgObj;
        Assert.True(garage.GunfpUpg.isInstalled);
        Assert.Equal("200", Shown(garage.GunnerGUIFP.CostText));

        OpenFrontSeat();
        garage.SendMessage("SellUpgrade");
        // Unity destroys objects at the end of a frame, so the null check comes after one frame.
        EngineHost.Frame();
        Assert.True(installed == null);
        // Selling refunds the full price: 300 + 200 = 500.
        Assert.Equal("500", Shown(garage.CashObj));
        garage.SendMessage("ToOffice");
        Assert.Equal(500f, gm.CurrentCash);
        Assert.Equal(0f, gm.Hire_1);
    }

    [Theory]
    [InlineData(20f, 5)]
    [InlineData(21f, 30)]
    public void ToPizzaOnEveryFourthLevelFromOneLoadsTheBossFightWithItsMusic(float level, int loaded)
    {
        GameManager gm = Controller();
        // 21 is 1 + 4 × 5, one of the boss levels, and loads level 30; 20 is not a boss level and
        // loads level 5.
        gm.GameLevel = level;
        // A hired gunner counts as having weapons, so ToPizza goes ahead instead of warning.
        gm.Hire_1 = 1f;
        Build();
        EngineHost.Run(0.5f);
        garage.SendMessage("ToPizza");
        EngineHost.Run(1f);
        Assert.Equal(loaded, Application.loadedLevel);
        Assert.Equal(loaded == 30, gm.loopAudio.clip == gm.BossMusic);
    }

    [Fact]
    public void ToPizzaWithoutWeaponsShowsTheWarning()
    {
        Controller();
        Build();
        EngineHost.Run(0.5f);
        garage.SendMessage("ToPizza");
        EngineHost.Run(1f);
        Assert.True(garage.needWeaponsWarning.activeSelf);
        Assert.False(garage.loadgoo.activeSelf);
        // Nothing loads: loadedLevel stays at 0.
        Assert.Equal(0, Application.loadedLevel);
    }
}
