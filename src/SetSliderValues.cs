/*
 * Runs a settings panel with a steering-sensitivity knob and a volume knob. Start sends this
 * object to the object tagged "GameController" with "SteerSense" and "GetVolume", and SteerSense
 * and Volume here place the knobs from stored values. Update moves the knobs from touches and
 * turns their x positions back into steerValue and volumeValue. CheckMe hands steerValue to any
 * object that asks.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SetSliderValues : MonoBehaviour
{
    public SetSliderValues()
    {
        minmaX = 3;
        SteerminX = 2;
        SteermaX = -2;
        VolminX = -0.9f;
        VolmaX = 2;
    }

    public virtual void Start()
    {
        // Screen size is read once here, so the touch mapping in Update keeps the size from Start.
        screenX = Screen.width;
        screenY = Screen.height;
        GameManager = GameObject.FindGameObjectWithTag("GameController");
        GameManager.SendMessage("SteerSense", gameObject);
        GameManager.SendMessage("GetVolume", gameObject);
    }

    public virtual void SteerSense(float num)
    {
        Vector3 steerPos = SteerSens.transform.localPosition;
        // Inverse of the steerValue formula in Update: 0.5 gives (1.3 - 0.3 - 1) * 3 = 0, the
        // centre of the track.
        steerPos.x = (num * 2.6f - 0.3f - 1) * 3;
        SteerSens.transform.localPosition = steerPos;
    }

    public virtual void CheckMe(GameObject obj)
    {
        obj.SendMessage("ThisSense", steerValue);
    }

    public virtual void Volume(float num)
    {
        volumeValue = num;
        Vector3 volumePos = SoundVol.transform.localPosition;
        // Turns a stored volume into a slider X; the inverse of volumeValue in Update.
        // Example: volume 1 gives (1 - 0.8) * 3 = 0.6.
        volumePos.x = (num - 0.8f) * 3;
        SoundVol.transform.localPosition = volumePos;
    }

    public virtual void VolumeToggle()
    {
        tapAudio.Play();
        // Any non-zero volume counts as on and toggles to 0; only exactly 0 toggles to 1.
        if (volumeValue == 0)
        {
            volumeValue = 1;
            Vector3 volumePos = SoundVol.transform.localPosition;
            // Turning sound on puts the knob where Volume(1) puts it, at 0.6.
            volumePos.x = (volumeValue - 0.8f) * 3;
            SoundVol.transform.localPosition = volumePos;
            VolOn.SetActive(true);
            VolOff.SetActive(false);
        }
        else
        {
            volumeValue = 0;
            Vector3 volumePos = SoundVol.transform.localPosition;
            // The off position, -2.5, matches where Update snaps the knob on mute.
            volumePos.x = volumeValue - 2.5f;
            SoundVol.transform.localPosition = volumePos;
            VolOn.SetActive(false);
            VolOff.SetActive(true);
        }
    }

    public virtual void Update()
    {
        int i = 0;
        Touch[] touches = Input.touches;
        int count = touches.Length;
        while (i < count)
        {
            // Maps a pixel to a local x from -minmaX to minmaX: on a 1000-pixel-wide screen, x 750
            // gives (0.75 * 3 - 1.5) * 2 = 1.5.
            touchPositionX = ((touches[i].position.x / screenX * minmaX) - (minmaX / 2)) * 2;
            touchPositionY = ((touches[i].position.y / screenY * minmaX) - (minmaX / 2)) * 2;
            // Rows by local y: -0.8 to 0.3 is the steering track and -1.2 and below is the volume
            // track. Touches between the tracks or above 0.3 are ignored. With several touches,
            // the last one that hits a track wins.
            if (touchPositionY <= 0.3f)
            {
                if (touchPositionY >= -0.8f)
                {
                    if (touchPositionX > -3.9f && touchPositionX < 3.9f)
                    {
                        Vector3 steerPos = SteerSens.transform.localPosition;
                        steerPos.x = touchPositionX;
                        SteerSens.transform.localPosition = steerPos;
                        // The track ends map to 0 and 1: x -3.9 gives (-1.3 + 1 + 0.3) / 2.6 = 0,
                        // and x 3.9 gives 2.6 / 2.6 = 1.
                        steerValue = (((touchPositionX / 3) + 1) + 0.3f) / 2.6f;
                    }
                }
                else if (touchPositionY <= -1.2f && touchPositionX > -2.5f && touchPositionX < 3.9f)
                {
                    Vector3 volumePos = SoundVol.transform.localPosition;
                    volumePos.x = touchPositionX;
                    SoundVol.transform.localPosition = volumePos;
                    volumeValue = (touchPositionX / 3) + 0.8f;
                    // Volume is x / 3 + 0.8, so the left end at -2.5 gives about -0.03. Anything
                    // under 0.08, roughly x below -2.16, counts as mute, and the knob snaps to
                    // -2.5.
                    if (volumeValue < 0.08f)
                    {
                        volumeValue = 0;
                        isMuted = true;
                        VolOn.SetActive(false);
                        VolOff.SetActive(true);
                        Vector3 mutedPos = SoundVol.transform.localPosition;
                        mutedPos.x = -2.5f;
                        SoundVol.transform.localPosition = mutedPos;
                    }
                    else
                    {
                        isMuted = false;
                        VolOn.SetActive(true);
                        VolOff.SetActive(false);
                    }
                }
            }

            i++;
        }
    }

    public virtual void Main()
    {
    }

    public GameObject GameManager;

    public GameObject SteerSens;

    public GameObject SoundVol;

    public GameObject VolOn;

    public GameObject VolOff;

    public float steerValue;

    public float volumeValue;

    public float touchPositionX;

    public float touchPositionY;

    public float screenX;

    public float screenY;

    public float minmaX;

    public float SteerminX;

    public float SteermaX;

    public float VolminX;

    public float VolmaX;

    public bool isMuted;

    public AudioSource tapAudio;
}
