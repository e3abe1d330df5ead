/*
 * Runs the in-level interface, talking to the object tagged GameController and the Player mostly
 * through SendMessage. Start asks the game manager for intro, steering and sensitivity settings
 * and, when pizzas count, for the pizza total. Pause, config, steering, volume, restart and garage
 * actions forward choices to the manager for storing and to the player for immediate use. Tips add
 * up in LevelTip, appear in the cash display and trigger a pop-up on TipVis.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelGUI : MonoBehaviour
{
    public GameObject GameManager;
    public GameObject PlayerObj;
    public Transform PlacePosition;
    public GameObject displayCash;
    public GameObject HealthGUI;
    public GameObject skipButton;
    public GameObject skipCheck;
    public GameObject camManager;
    public GameObject PauseMenuObj;
    public GameObject loadGoo;
    public bool MenuIconsOn;
    public GameObject[] HideableGUI;
    public bool isBossLevel;
    public GameObject BossNotify;
    public float HideSkipTimer;
    public bool isAccelerometer;
    public GameObject ConfigMenu;
    public GameObject touchSelect;
    public GameObject SteerSelect;
    public GameObject audioOff;
    public GameObject audioOn;
    public bool isMuted;
    public float LevelTip;
    public GameObject TipVis;
    public GameObject TouchVisualizer;
    public GameObject BrakeVisualizer;
    public bool canhideskip;
    public GameObject totalPizzasBlinker;
    public GameObject pizzaNumDisplay;
    public bool doPizzasMatter;
    public GameObject levelType;
    public float sensitivity;
    public GameObject loadOverlay;

    /// <summary>
    /// Runs as a coroutine, so the level type label is hidden 3.5 seconds after start.
    /// </summary>
    public virtual System.Collections.IEnumerator Start()
    {
        GameManager = GameObject.FindGameObjectWithTag("GameController");
        PlayerObj = GameObject.FindGameObjectWithTag("Player");
        GameManager.SendMessage("IntroHandler", gameObject);
        GameManager.SendMessage("SteerSetting", gameObject);
        GameManager.SendMessage("SteerSense", gameObject);
        // Without menu icons, every HideableGUI item starts hidden; GooOn shows them again after a
        // skip.
        if (!MenuIconsOn)
        {
            foreach (var item in HideableGUI)
            {
                item.SetActive(false);
            }
        }
        if (doPizzasMatter)
        {
            GameManager.SendMessage("HowMuchPizza", gameObject);
        }
        else if (totalPizzasBlinker != null)
        {
            totalPizzasBlinker.SetActive(false);
        }
        // Update hides levelType at the same 3.5-second mark with its own timer, and either path
        // leaves it hidden.
        yield return new WaitForSeconds(3.5f);
        levelType.SetActive(false);
    }

    /// <summary>
    /// Shows the blinking total and passes the same count on to the player.
    /// </summary>
    public virtual void ThisMuchPizza(int num)
    {
        totalPizzasBlinker.SetActive(false);
        StartCoroutine(BlinkTime(num));
        PlayerObj.SendMessage("HowManyPizzas", num);
    }

    public virtual void Update()
    {
        HideSkipTimer += Time.deltaTime;
        // canhideskip makes this run once, 3.5 seconds after this component starts updating.
        if (HideSkipTimer >= 3.5f && !canhideskip)
        {
            SkipHider();
            canhideskip = true;
            if (levelType != null)
            {
                levelType.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Blink pattern: on 1.2 s, off 0.1, on 0.5, off 0.1, on 1.4, then off, about 3.3 s in total.
    /// </summary>
    public virtual System.Collections.IEnumerator BlinkTime(float num)
    {
        totalPizzasBlinker.SetActive(true);
        pizzaNumDisplay.SendMessage("NumberHere", num);
        yield return new WaitForSeconds(1.2f);
        totalPizzasBlinker.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        totalPizzasBlinker.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        totalPizzasBlinker.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        totalPizzasBlinker.SetActive(true);
        yield return new WaitForSeconds(1.4f);
        totalPizzasBlinker.SetActive(false);
        levelType.SetActive(false);
    }

    /// <summary>
    /// Shrinks the skip button and reveals the health display.
    /// </summary>
    public virtual void SkipHider()
    {
        if (skipButton.transform.parent.gameObject != null)
        {
            skipButton.SendMessage("Shrink");
        }
        HealthGUI.SetActive(true);
    }

    public virtual void CanSkipPopup()
    {
        skipButton.transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Moves the player to PlacePosition when one is set, marks menu icons on and reveals the
    /// interface through GooOn. On boss levels, the boss notifier is told too.
    /// </summary>
    public virtual void Skip()
    {
        skipButton.transform.parent.gameObject.SetActive(true);
        skipCheck.SetActive(true);
        levelType.SetActive(false);
        camManager.SendMessage("Skip");
        if (isBossLevel)
        {
            BossNotify.SendMessage("Skip");
        }
        if (PlacePosition != null)
        {
            PlayerObj.transform.position = PlacePosition.position;
            PlayerObj.transform.rotation = PlacePosition.rotation;
        }
        MenuIconsOn = true;
        GooOn();
    }

    public virtual void StopSkip()
    {
        skipCheck.SetActive(false);
    }

    /// <summary>
    /// Boss levels hide items tagged DisplayCash, Medal or Trigger and show the rest; other levels
    /// hide only Enemy-tagged items.
    /// </summary>
    public virtual void GooOn()
    {
        foreach (var item in HideableGUI)
        {
            if (isBossLevel)
            {
                if (item.tag == "DisplayCash" || item.tag == "Medal" || item.tag == "Trigger")
                {
                    item.SetActive(false);
                }
                else
                {
                    item.SetActive(true);
                }
            }
            else if (item.tag == "Enemy")
            {
                item.SetActive(false);
            }
            else
            {
                item.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Turns on the skip check, tells the manager this level is being skipped and shrinks the skip
    /// button.
    /// </summary>
    public virtual void EnableSkip()
    {
        skipCheck.SetActive(true);
        GameManager.SendMessage("StartSkippingLevel", gameObject);
        skipButton.SendMessage("Shrink");
    }

    public virtual void PauseMenu()
    {
        // Freezes time before showing the menu; Resume sends 1 to undo it.
        GameManager.SendMessage("TimeScaleSet", (object)0f);
        PauseMenuObj.SetActive(true);
        PauseMenuObj.SendMessage("Reset");
    }

    public virtual void ToConfig()
    {
        PauseMenuObj.SetActive(false);
        ConfigMenu.SetActive(true);
        if (isAccelerometer)
        {
            SteerSelect.SetActive(true);
            touchSelect.SetActive(false);
        }
        else
        {
            SteerSelect.SetActive(false);
            touchSelect.SetActive(true);
        }
    }

    /// <summary>
    /// 0 means accelerometer steering and shows the brake prompt; any other value means touch
    /// steering and shows the touch prompt.
    /// </summary>
    public virtual void SteerNum(float num)
    {
        if (num == 0)
        {
            isAccelerometer = true;
            TouchVisualizer.SetActive(false);
            BrakeVisualizer.SetActive(true);
        }
        else
        {
            isAccelerometer = false;
            TouchVisualizer.SetActive(true);
            BrakeVisualizer.SetActive(false);
        }
    }

    public virtual void SteerSense(float num)
    {
        sensitivity = num;
    }

    /// <summary>
    /// Applies accelerometer steering at once: stores 0 with the manager, swaps the prompts and
    /// sends SteerNum 0 to the player.
    /// </summary>
    public virtual void PhoneSteer()
    {
        SteerSelect.SetActive(true);
        touchSelect.SetActive(false);
        GameManager.SendMessage("StoreSteer", (object)0f);
        isAccelerometer = true;
        TouchVisualizer.SetActive(false);
        BrakeVisualizer.SetActive(true);
        PlayerObj.SendMessage("SteerNum", (object)0f);
    }

    /// <summary>
    /// Touch counterpart of PhoneSteer, using 1 in both messages.
    /// </summary>
    public virtual void TouchSteer()
    {
        touchSelect.SetActive(true);
        SteerSelect.SetActive(false);
        GameManager.SendMessage("StoreSteer", 1);
        isAccelerometer = false;
        TouchVisualizer.SetActive(true);
        BrakeVisualizer.SetActive(false);
        PlayerObj.SendMessage("SteerNum", 1);
    }

    /// <summary>
    /// CheckMe goes out while ConfigMenu is still active, before it is hidden.
    /// </summary>
    public virtual void Back()
    {
        ConfigMenu.SendMessage("CheckMe", gameObject);
        ConfigMenu.SetActive(false);
        PauseMenuObj.SetActive(true);
    }

    /// <summary>
    /// Unlike SteerSense, which only records the value, this stores it with the manager and applies
    /// it to the player.
    /// </summary>
    public virtual void ThisSense(float num)
    {
        sensitivity = num;
        GameManager.SendMessage("StoreSteerSens", sensitivity);
        PlayerObj.SendMessage("SteerSense", sensitivity);
    }

    /// <summary>
    /// Toggles sound: each call flips isMuted and sends StoreVolume 0 (muted) or 1.
    /// </summary>
    public virtual void Volume()
    {
        isMuted = !isMuted;
        if (isMuted)
        {
            GameManager.SendMessage("StoreVolume", (object)0f);
            ConfigMenu.SendMessage("Mute");
        }
        else
        {
            GameManager.SendMessage("StoreVolume", 1);
            ConfigMenu.SendMessage("UnMute");
        }
    }

    /// <summary>
    /// Adds to the running total, shows it when a cash display exists and starts a pop-up on
    /// TipVis.
    /// </summary>
    public virtual void Tip(float num)
    {
        LevelTip += num;
        if (displayCash != null)
        {
            displayCash.SendMessage("NumberHere", LevelTip);
        }
        TipVis.SendMessage("TipEarned");
    }

    /// <summary>
    /// Replaces the total outright, unlike Tip, which adds.
    /// </summary>
    public virtual void TipNumber(float num)
    {
        LevelTip = num;
    }

    public virtual void Resume()
    {
        GameManager.SendMessage("TimeScaleSet", 1);
        PauseMenuObj.SetActive(false);
    }

    /// <summary>
    /// Shows the loading overlay, then asks the manager for Skippable and a level reload.
    /// </summary>
    public virtual void Restart()
    {
        loadGoo.SetActive(true);
        GameManager.SendMessage("Skippable");
        GameManager.SendMessage("GameLevelLoader");
    }

    /// <summary>
    /// Shows the loading overlay and passes 4 to FiniteLevelLoader; WonLevel passes 2.
    /// </summary>
    public virtual void ToGarage()
    {
        loadGoo.SetActive(true);
        GameManager.SendMessage("FiniteLevelLoader", 4);
    }

    /// <summary>
    /// The overlay is active for 0.1 seconds before the load request goes out.
    /// </summary>
    public virtual System.Collections.IEnumerator WonLevel()
    {
        loadOverlay.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        GameManager.SendMessage("FiniteLevelLoader", 2);
    }

    /// <summary>
    /// Replies to the given object with the current LevelTip through ThisMuchTip.
    /// </summary>
    public virtual void HowMuchTip(GameObject obj)
    {
        obj.SendMessage("ThisMuchTip", LevelTip);
    }

    public virtual void Main()
    {
    }
}
