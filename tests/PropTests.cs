/*
 * Puts a timer, a trigger that shakes a camera, a dropper and a visibility swap into one world,
 * all on the same clock. The assertions follow the elapsed time: one frame, then 0.5, 0.6, 0.5 and
 * 4 more seconds.
 */
using Assembly_UnityScript;
using UnityEngine;
using Xunit;

/// <summary>Level props and effects.</summary>
public class PropTests : Scene
{
    private static GameObject Live(string name, Vector3 position, string tag = "Untagged")
    {
        GameObject go = Make(name, tag);
        go.transform.position = position;
        go.SetActive(true);
        return go;
    }

    [Fact]
    public void TimerEnablesTriggerSendsAndDropsSignsOnTheColliderBelow()
    {
        // A timer that shows a hidden gate for a while, then hides it and turns itself off.
        GameObject gate = Make("Gate");
        GameObject timerGo = Make("Timer");
        // After 1 second the gate is shown for 0.5 seconds. Then the gate is hidden and the timer
        // object switches itself off.
        timerEnable timer = Add<timerEnable>(timerGo);
        timer.timeWait = 1f;
        timer.activeTime = 0.5f;
        timer.enablees = new[] { gate };
        timerGo.SetActive(true);

        // A trigger that tells the camera to shake when the player drives in.
        GameObject cam = Make("Camera");
        shakecam shake = Add<shakecam>(cam);
        // The shake moves the camera toward ShakeTo at y 1.
        shake.PositionObj = Live("ShakeTo", new Vector3(0f, 1f, 0f)).transform;
        cam.SetActive(true);
        GameObject triggerGo = Make("Trigger");
        OnTriggerSend trigger = Add<OnTriggerSend>(triggerGo);
        // The trigger sends "Dead" to the camera.
        trigger.messageSend = "Dead";
        trigger.Sendee = new[] { cam };
        triggerGo.SetActive(true);

        // Drop points over the ground and over a crate; each gets a sign on the collider below it.
        Add<BoxCollider>(Live("Ground", Vector3.zero)).size = new Vector3(20f, 1f, 20f);
        // A unit box at y 1, so its top is at 1.5. The ground's top is at 0.5.
        Add<BoxCollider>(Live("Crate", new Vector3(3f, 1f, 0f)));
        // The bomb and the sign start far below the ground, out of the path of the rays Below
        // casts.
        GameObject bomb = Live("Bomb", new Vector3(0f, -50f, 0f));
        GameObject sign = Live("Sign", new Vector3(0f, -60f, 0f));
        Add<BoxCollider>(sign);
        GameObject drops = Make("Drops");
        drops.transform.position = new Vector3(0f, 8f, -30f);
        // Setting parent keeps each point's world position, so the points stay at x -3 and x 3
        // with z 0.
        Live("Point", new Vector3(-3f, 8f, 0f)).transform.parent = drops.transform;
        Live("Point", new Vector3(3f, 6f, 0f)).transform.parent = drops.transform;
        instanceAtChildren dropper = Add<instanceAtChildren>(drops);
        dropper.instObject = Add<Rigidbody>(bomb);
        dropper.exclamation = sign;
        drops.SetActive(true);

        // A swap that shows one prop and hides another once its wait is over.
        GameObject shown = Make("Shown"), hidden = Live("Hidden", Vector3.zero);
        visibleSwap swap = Add<visibleSwap>(Make("Swap"));
        swap.timeWait = 1f;
        swap.turnVisible = new[] { shown };
        swap.turnInvisible = new[] { hidden };
        swap.gameObject.SetActive(true);
        EngineHost.Frame();
        // The ray hits the sign first, so its position shows where it landed: 0.1 above the ground
        // top at 0.5 and above the crate top at 1.5.
        Assert.Equal(new Vector3(-3f, 0.6f, 0f), Below(-3f).position);
        Assert.Equal(new Vector3(3f, 1.6f, 0f), Below(3f).position);

        // An "Enemy"-tagged collider does not set off the shake, so y stays 0.
        trigger.OnTriggerEnter(Add<BoxCollider>(Live("Enemy", Vector3.zero, "Enemy")));
        EngineHost.Frame();
        Assert.Equal(0f, cam.transform.localPosition.y);
        // A "Player"-tagged collider does.
        trigger.OnTriggerEnter(Add<BoxCollider>(Live("Jeep", Vector3.zero, "Player")));
        EngineHost.Run(0.5f);
        Assert.True(cam.transform.localPosition.y > 0.5f);
        Assert.False(gate.activeSelf);

        EngineHost.Run(0.6f);
        Assert.True(gate.activeSelf);
        // By about 1.1 seconds the gate is showing and the trigger has switched itself off.
        Assert.False(triggerGo.activeSelf);
        EngineHost.Run(0.5f);
        Assert.False(gate.activeSelf);
        Assert.False(timerGo.activeSelf);

        EngineHost.Run(4f);
        // The ray at x 3 now hits the crate itself, so nothing rests on top of it.
        Assert.Equal("Crate", Below(3f).name);
        Assert.True(shown.activeSelf && !hidden.activeSelf);
        Assert.Equal("", errors.ToString());
    }

    private static Transform Below(float x)
    {
        // Casts straight down from y 20 along z 0, where every drop point lies.
        Physics.Raycast(new Vector3(x, 20f, 0f), Vector3.down, out RaycastHit hit);
        return hit.transform;
    }
}
