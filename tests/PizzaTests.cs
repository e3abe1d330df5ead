/*
 * Builds a pizza kitchen on inactive objects and then plays pizzalevel with fake touches. Each
 * touch is written to Input.touches and advanced with EngineHost frames. The taps are timed
 * against the gauges the level moves: the needle angle currentRot, the toss fill barNum and the
 * catch position barPos. Kitchen must run first in every test. MakeToSauce expects a level that
 * has just settled for 2.5 seconds. The tests check the stage reached, the bools on the hands
 * Animator, which colliders are active, the pizza count, and the "op" save file.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

/// <summary>The pizza kitchen, played by touch from the make button to one more pizza.</summary>
public class PizzaTests : Scene
{
    private GameManager gm;
    private pizzalevel level;
    private Animator hands;
    /// <summary>
    /// Nine "Enemy"-tagged colliders handed to the level. The tests watch indices 1 (smack), 5
    /// (catch) and 6 (sauce).
    /// </summary>
    private GameObject[] colliders = new GameObject[9];

    // The kitchen: the GameController, the touch marker, the "Lava" ray camera, and the main
    // camera with pizzalevel and MakePizzaManager, its gauges, colliders and dough prefab.
    private void Kitchen(int pizzas)
    {
        gm = Controller();
        // The count is set before activation, so the level sees it when it starts.
        gm.numberOfPizzas = pizzas;
        GameObject prefabs = Make("Prefabs");
        // The touch marker Prefabs points at: a quad with a rendered ring child.
        GameObject quad = Make("QuadTouch"), ring = Make("Ring", parent: quad.transform);
        Add<MeshRenderer>(ring);
        quad.SetActive(true); ring.SetActive(true);
        Prefabs marks = Add<Prefabs>(prefabs);
        marks.QuadTouch = quad.transform;
        marks.BrakeTouch = new Material();
        prefabs.SetActive(true);
        GameObject lava = Make("RayCamera", "Lava");
        Add<Camera>(lava);
        lava.SetActive(true);

        // The dough prefab has raw, spread and final children. The level instantiates it, and the
        // prefab itself sits at y -50.
        GameObject dough = Make("Dough"), raw = Make("raw", parent: dough.transform);
        GameObject spread = Make("spread", parent: dough.transform), final = Make("final", parent: dough.transform);
        dough.transform.position = new Vector3(0f, -50f, 0f);
        animateShape shape = Add<animateShape>(raw);
        shape.aniMaster = Add<Animator>(raw);
        shape.meshObj = Add<SkinnedMeshRenderer>(raw);
        Add<SauceCheeseAdder>(spread);
        Add<FinalPizza>(final);
        Add<Animator>(final);
        foreach (GameObject go in new[] { raw, spread, final, dough }) go.SetActive(true);

        GameObject cam = Make("Main Camera", "MainCamera");
        Add<Camera>(cam);
        Add<MakePizzaManager>(cam);
        level = Add<pizzalevel>(cam);
        level.doughPrefab = dough;
        level.positionForDough = Make("DoughSpot").transform;
        level.handsAnim = hands = Add<Animator>(Make("Hands"));
        level.ovenAnim = Add<Animator>(Make("Oven"));
        level.cBarAnim = Add<Animation>(Make("TossBar"));
        level.gagBar = Make("Needle").transform;
        // The needle starts at 265 degrees. The smack window the tests aim for is currentRot 213
        // to 223.
        level.gagBar.eulerAngles = new Vector3(0f, 0f, 265f);
        level.speed = 1.5f;
        level.bar1 = Make("Bar1").transform;
        level.bar2 = Make("Bar2").transform;
        level.catchBar = Make("CatchBar").transform;
        level.audiYo = Add<AudioSource>(cam);
        level.ButtonPressSound = Add<AudioSource>(cam);
        level.foley = new AudioClip[7];
        // Seven foley clips of 4410 samples at 44100 Hz, 0.1 seconds each.
        for (int i = 0; i < 7; i++) level.foley[i] = AudioClip.Create("foley", 4410, 1, 44100, false);
        level.PizzaStacks = new GameObject[12];
        for (int i = 0; i < 12; i++) level.PizzaStacks[i] = Make("Stack");
        for (int i = 0; i < 9; i++)
        {
            // Each collider sits at z 10, ahead of the main camera at the origin.
            colliders[i] = Make("Hit" + i, "Enemy");
            colliders[i].transform.position = new Vector3(0f, 0f, 10f);
            Add<BoxCollider>(colliders[i]);
        }
        level.objectColliders = colliders;
        // The scene's first dough, and an object for each button, gauge, tip and text.
        level.currentDough = ((Animator)((GameObject)Object.Instantiate(dough)).GetComponentInChildren(typeof(Animator))).gameObject;
        // Only GameObject fields that are still null get an inactive placeholder, so the dough and
        // the colliders set above keep their values. Fields starting with "current" and the
        // GameManager field are skipped.
        foreach (var field in typeof(pizzalevel).GetFields())
            if (field.FieldType == typeof(GameObject) && field.GetValue(level) == null && !field.Name.StartsWith("current") && field.Name != "GameManager")
                field.SetValue(level, Make(field.Name));
        // The make button is the only placeholder switched on before the level starts.
        level.makepizButton.SetActive(true);
        cam.SetActive(true);
        // Lets the level start and settle before any touch.
        EngineHost.Run(2.5f);
    }

    /// <summary>
    /// One finger at (x, 360), with x defaulting to 640. It stays down until Lift clears it.
    /// </summary>
    private static void Touch(float x = 640f) =>
        Input.touches = new[] { new Touch { fingerId = 0, position = new Vector2 { x = x, y = 360f } } };

    private static void Lift()
    {
        // An empty array plus one frame lets the level see the release.
        Input.touches = new Touch[0];
        EngineHost.Frame();
    }

    private static void Hold(float seconds)
    {
        Touch();
        EngineHost.Run(seconds);
        Lift();
    }

    /// <summary>
    /// One frame down and one frame up.
    /// </summary>
    private static void Tap()
    {
        Touch();
        EngineHost.Frame();
        Lift();
    }

    private static void WaitFor(Func<bool> seen)
    {
        // Gives up after 1000 frames, and the assert then fails instead of the test hanging.
        for (int i = 0; i < 1000 && !seen(); i++) EngineHost.Frame();
        Assert.True(seen());
    }

    // The player presses make, smacks, tosses, catches and sauces; failAt 1, 2 or 3 misses the
    // smack (too hard), the catch or the sauce (held past the window); 4 holds the toss too long.
    private void MakeToSauce(int failAt)
    {
        level.makepizza();
        Tap();
        EngineHost.Run(0.7f);
        // A hit needs currentRot between 213 and 223. For failAt 1 the tap lands between 185 and
        // 200 instead.
        WaitFor(() => failAt == 1 ? level.currentRot < 200f && level.currentRot > 185f
                                  : level.currentRot > 213f && level.currentRot < 223f);
        Tap();
        EngineHost.Run(1f);
        if (failAt == 1) return;
        Tap();
        EngineHost.Run(0.7f);
        Touch();
        // The toss is held until barNum passes 3.2, or 4.2 for failAt 4. The assert checks that
        // the Fillup animation time tracks barNum exactly.
        WaitFor(() => level.barNum > (failAt == 4 ? 4.2f : 3.2f));
        Assert.Equal(level.barNum, level.cBarAnim["Fillup"].time);
        if (failAt == 4)
        {
            EngineHost.Run(0.5f);
            return;
        }
        Lift();
        EngineHost.Run(0.7f);
        // A catch needs barPos within 0.4 of zero. For failAt 2 the tap waits until barPos is
        // above 1.2.
        WaitFor(() => failAt == 2 ? level.barPos > 1.2f : Math.Abs(level.barPos) < 0.4f);
        Tap();
        EngineHost.Run(2.2f);
        if (failAt == 2) return;
        Tap();
        EngineHost.Run(1.2f);
        // The sauce is held 2 seconds, or 4 seconds for failAt 3, which runs past its window.
        Hold(failAt == 3 ? 4f : 2f);
        EngineHost.Run(0.7f);
    }

    [Fact]
    public void TouchesMakeOneMorePizzaAndSaveIt()
    {
        // Starts with one pizza, so finishing one more gives 2.
        Kitchen(1);
        MakeToSauce(0);
        // The sauce step succeeded, and the next collider is up.
        Assert.True(colliders[6].activeSelf);
        Tap();
        EngineHost.Run(0.7f);
        // Grate: a swipe across the pizza, then lift.
        for (int i = 0; i < 130; i++)
        {
            // Over 130 frames x moves from 500 to 758 in steps of 2.
            Touch(500f + 2f * i);
            EngineHost.Frame();
        }
        Lift();
        Assert.True(hands.GetBool("skipChee"));
        Tap();
        EngineHost.Run(3f);
        Tap();
        EngineHost.Run(2.5f);

        // Stage 9 is the end of a pizza. The new count of 2 is also written as text to the "op"
        // file.
        Assert.Equal(9, level.pizzaStage);
        Assert.Equal(2, gm.numberOfPizzas);
        Assert.Equal("2", Saved("op").Trim());
        Assert.True(level.makeMoreButton.activeSelf);
        Assert.DoesNotContain("Exception", errors.ToString());
    }

    [Theory]
    [InlineData(1, 2, "failmate")]
    [InlineData(2, 5, "badcatch")]
    [InlineData(3, 6, "failmate")]
    public void AMissedStepShowsTheRedoButton(int failAt, int stage, string pose)
    {
        Kitchen(0);
        MakeToSauce(failAt);
        Assert.Equal(stage, level.pizzaStage);
        Assert.True(level.restart);
        Assert.True(level.redoButton.activeSelf);
        Assert.True(hands.GetBool(pose));
        // The collider of the missed step is switched off: 1 for the smack, 5 for the catch, 6 for
        // the sauce.
        Assert.False(colliders[failAt == 3 ? 6 : failAt == 2 ? 5 : 1].activeSelf);
    }

    [Fact]
    public void AHeldTossThrowsOnceAtTheTopOfTheGauge()
    {
        Kitchen(0);
        MakeToSauce(4);
        // The bar stops between 4.2 and 4.5 even though the finger stays down.
        Assert.InRange(level.barNum, 4.2f, 4.5f);
        Assert.True(hands.GetBool("throw"));
    }

    [Fact]
    public void AFingerHeldOnTheDoughSmacksItOnce()
    {
        Kitchen(0);
        level.makepizza();
        Tap();
        EngineHost.Run(0.7f);
        WaitFor(() => level.currentRot > 213f && level.currentRot < 223f);
        // The finger is held 1.5 seconds instead of tapped. The stage still reaches only 2.
        Touch();
        EngineHost.Run(1.5f);
        Lift();
        Assert.Equal(2, level.pizzaStage);
    }

    [Fact]
    public void AFullCapHidesTheMakeButton()
    {
        // Three pizzas at the start, which the test expects to fill the cap.
        Kitchen(3);
        Assert.False(level.makepizButton.activeSelf);
        Assert.True(level.fullPizzaCapacityText.activeSelf);
    }
}
