/*
 * Activates a boot object with SimulatetScene next to a GameController and lets 5 seconds run.
 * Without a save, scene 1 loads with cash at 500. With progress saved first, scene 2 loads with
 * that progress in the manager.
 */
using UnityEngine;
using Xunit;

/// <summary>The boot scene starts a new game or loads the saved one.</summary>
public class StartTests : Scene
{
    private static SimulatetScene Boot()
    {
        GameObject go = Make("Boot");
        SimulatetScene boot = Add<SimulatetScene>(go);
        go.SetActive(true);
        return boot;
    }

    [Fact]
    public void WithoutSaveLoadsLevelOneAndKeepsTheController()
    {
        GameManager gm = Controller();
        SimulatetScene boot = Boot();
        EngineHost.Run(5f);
        Assert.Equal(1, Application.loadedLevel);
        // Unity's == reports a destroyed object as null: the boot object is gone, while the
        // controller survives the load.
        Assert.True(boot == null);
        Assert.True(gm != null);
        Assert.Same(gm.gameObject, GameObject.FindGameObjectWithTag("GameController"));
        Assert.Equal(500f, gm.CurrentCash);
    }

    [Fact]
    public void WithSaveLoadsTheProgressAndGoesToTheMenu()
    {
        GameManager first = Controller();
        first.CurrentCash = 1234f;
        first.TowerOne = 2f;
        // The files written here are the only thing that carries the progress into the next
        // controller.
        first.SaveAllFiles();

        EngineHost.Reset();
        GameManager.current = null;
        GameManager gm = Controller();
        Boot();
        EngineHost.Run(5f);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1234f, gm.CurrentCash);
        Assert.Equal(2f, gm.TowerOne);
    }
}
