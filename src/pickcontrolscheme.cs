/*
 * Drives the control-setup menus. Choosing phone or touch steering notifies the menu and tutorial
 * managers and opens a sensitivity screen. On that screen, touches inside a band move a slider and
 * set steerValue, which Finality passes to StartGame.
 */
using System;
using UnityEngine;

[Serializable]
public class pickcontrolscheme : MonoBehaviour
{
    public bool isSense;
    public GameObject SteerSens;
    public float steerValue;
    public float touchPositionX;
    public float touchPositionY;
    public float screenX;
    public float screenY;
    public float minmaX;
    public float SteerminX;
    public float SteermaX;
    public GameObject menuMan;
    public GameObject tutMan;
    public GameObject selectMenu;
    public GameObject senseMenu;
    public GameObject concluMenu;

    public pickcontrolscheme()
    {
        minmaX = 4.5f;
        SteerminX = 2;
        SteermaX = -2;
    }
    public virtual void Start()
    {
        // Cached once at start; Update divides touch coordinates by these values.
        screenX = Screen.width;
        screenY = Screen.height;
    }
    public virtual void Update()
    {
        if (!isSense) return;

        var index = 0;
        var touches = Input.touches;
        for (var length = touches.Length; index < length; index++)
        {
            // Maps the screen edge to edge onto -4.5..4.5. A touch at 75% of the width gives (0.75
            // × 4.5 − 2.25) × 2 = 2.25.
            touchPositionX = (touches[index].position.x / screenX * minmaX - minmaX / 2) * 2;
            touchPositionY = (touches[index].position.y / screenY * minmaX - minmaX / 2) * 2;
            // Only touches inside this band move the slider. When several touches land in one
            // frame, the last accepted touch wins.
            if (touchPositionY >= -0.8f && touchPositionY < 3 && touchPositionX > -3.9f && touchPositionX < 3.9f)
            {
                var steerPos = SteerSens.transform.localPosition;
                steerPos.x = touchPositionX;
                SteerSens.transform.localPosition = steerPos;
                // Maps x from -3.9..3.9 onto 0..1. An x of 0 gives 1.3 / 2.6 = 0.5.
                steerValue = (touchPositionX / 3 + 1 + 0.3f) / 2.6f;
            }
        }
    }
    public virtual void PhoneSteer()
    {
        menuMan.SendMessage("PhoneSteer");
        selectMenu.SetActive(false);
        senseMenu.SetActive(true);
        isSense = true;
        // Sends 0 as a float, while TouchSteer sends 1 as an int.
        tutMan.SendMessage("SteerNum", (object)0f);
    }
    public virtual void TouchSteer()
    {
        menuMan.SendMessage("TouchSteer");
        selectMenu.SetActive(false);
        senseMenu.SetActive(true);
        isSense = true;
        tutMan.SendMessage("SteerNum", 1);
    }
    public virtual void DoneSense()
    {
        senseMenu.SetActive(false);
        concluMenu.SetActive(true);
    }
    public virtual void Finality()
    {
        // Sends the steerValue left by the last accepted touch, which stays 0 if no touch was
        // accepted.
        menuMan.SendMessage("StartGame", steerValue);
    }
    public virtual void Main()
    {
    }
}
