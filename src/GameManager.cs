/*
 * Keeps one persistent object that holds the player's money, upgrades, settings and per-stage
 * progress. Other objects push values in through the Store methods. They read values back by
 * passing themselves to query methods, which answer by calling SendMessage on the caller.
 * SaveAllFiles and LoadAllFiles write and read each value as a single text line in its own file
 * under Application.persistentDataPath. Awake makes the first instance the shared one and destroys
 * later copies, so the state survives scene loads. Update eases Time.timeScale toward timeSpeed
 * each frame and, while done is false, hands music over from a scheduled intro clip to the looping
 * track.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
/// <summary>
/// MonoBehaviour that acts as a scene-surviving singleton. Every query method takes a GameObject
/// and replies by calling a named method on it through SendMessage, so the receiver must define a
/// method with that exact name to get the value.
/// </summary>
[Serializable()]
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Shared instance assigned in Awake. It is static so other scripts can reach it without a
    /// scene reference, and NonSerialized keeps Unity from storing it with the component.
    /// </summary>
    [NonSerialized()]
    public static GameManager current;
    /// <summary>
    /// When set in the Inspector, Start forces a 1280x720 full-screen resolution before anything
    /// else runs.
    /// </summary>
    public bool ClampResolution;
    /// <summary>
    /// Each of these strings is a file name that SaveAllFiles and LoadAllFiles join to
    /// persistentDataPath with "/". Each saved value gets its own file, so renaming one means a
    /// save written under the old name is no longer read back.
    /// </summary>
    public string CashFile;
    public string hire1File;
    public string hire2File;
    public string hire3File;
    public string OffenseFile;
    public string DefenseFile;
    public string LevelFile;
    public string SteerConfigFile;
    public string SteerSensFile;
    public string VolumeFile;
    public string TowerOneFile;
    public string TowerTwoFile;
    public string TowerThreeFile;
    public string TowerFourFile;
    public string TowerFiveFile;
    public string TowerSixFile;
    public string TowerSevenFile;
    public string OneDeliv_1File;
    public string OneDeliv_2File;
    public string OneDeliv_3File;
    public string TwoDeliv_1File;
    public string TwoDeliv_2File;
    public string TwoDeliv_3File;
    public string ThreeDeliv_1File;
    public string ThreeDeliv_2File;
    public string ThreeDeliv_3File;
    public string FourDeliv_1File;
    public string FourDeliv_2File;
    public string FourDeliv_3File;
    public string FiveDeliv_1File;
    public string FiveDeliv_2File;
    public string SixDeliv_1File;
    public string SixDeliv_2File;
    public string SixDeliv_3File;
    public string SixDeliv_4File;
    public string pizzaNum_File;
    public string storynum_File;
    public string qualitynum_File;
    /// <summary>
    /// Per-tower progress values. WhatLevelNow treats zero as unfinished and anything else as
    /// finished. StoryTime counts a tower only when its value is exactly 1.
    /// </summary>
    public float TowerOne;
    public float TowerTwo;
    public float TowerThree;
    public float TowerFour;
    public float TowerFive;
    public float TowerSix;
    public float TowerSeven;
    /// <summary>
    /// Per-delivery results, grouped by tower. The StoreXDeliv methods only ever raise them, so
    /// they keep the best value. Zero means not yet done to WhatLevelNow, and CheckMedal reports
    /// some of them back.
    /// </summary>
    public float OneDeliv_1;
    public float OneDeliv_2;
    public float OneDeliv_3;
    public float TwoDeliv_1;
    public float TwoDeliv_2;
    public float TwoDeliv_3;
    public float ThreeDeliv_1;
    public float ThreeDeliv_2;
    public float ThreeDeliv_3;
    public float FourDeliv_1;
    public float FourDeliv_2;
    public float FourDeliv_3;
    public float FiveDeliv_1;
    public float FiveDeliv_2;
    public float SixDeliv_1;
    public float SixDeliv_2;
    public float SixDeliv_3;
    public float SixDeliv_4;
    /// <summary>
    /// Saved as text and loaded by parsing a float and truncating it to int, so a file holding 3.7
    /// loads as 3.
    /// </summary>
    public int numberOfPizzas;
    /// <summary>
    /// Filled by StoryTime with the highest tower number whose value is exactly 1, or 0 when none
    /// is.
    /// </summary>
    public int newStory;
    /// <summary>
    /// Set once StoryTime has sent a story and cleared by every StoreTower call. The next StoryTime
    /// after any tower change therefore sends StoryHere again instead of NoStory.
    /// </summary>
    public bool storySeen;
    /// <summary>
    /// Gunner values. FloatReader forwards any that are nonzero, and WeaponState reports weapons on
    /// when any of these or Offense is nonzero.
    /// </summary>
    public float Hire_1;
    public float Hire_2;
    public float Hire_3;
    public float Offense;
    /// <summary>
    /// Upgrade level that WhatPizzaCap maps to a capacity. Only the exact values 0, 1, 2 and 3
    /// produce a reply.
    /// </summary>
    public float Defense;
    /// <summary>
    /// Money, reset to 500 by both the constructor and NewGame.
    /// </summary>
    public float CurrentCash;
    /// <summary>
    /// Last tip value passed to Tip. It is forwarded only while SkipTutorial and skipOn are both
    /// true.
    /// </summary>
    public float CurTip;
    /// <summary>
    /// Current stage number as a float. GameLevelLoader adds it to SceneReference to pick a scene
    /// index, and CheckMedal subtracts one to choose which delivery value to report.
    /// </summary>
    public float GameLevel;
    public float SteerConfig;
    public float qualityNum;
    /// <summary>
    /// Skip flags. isSkippable is raised by Skippable and cleared by FiniteLevelLoader. skipOn is
    /// toggled by StartSkippingLevel. SkipTutorial is raised once by TutorialOver and never cleared
    /// here.
    /// </summary>
    public bool isSkippable;
    public bool skipOn;
    public bool SkipTutorial;
    /// <summary>
    /// Holds the reduced time scale that TimeScaleSet applies when it is asked for 1.
    /// </summary>
    public float numAdj;
    /// <summary>
    /// Target that Update eases Time.timeScale toward. It starts at 1 and is reset to 1 by both
    /// level loaders.
    /// </summary>
    public float timeSpeed;
    public float SteerSensitivity;
    /// <summary>
    /// Volume for the intro and loop sources. It is applied in Start and StoreVolume and sent to
    /// callers by GetVolume.
    /// </summary>
    public float AudioLevel;
    public AudioClip mainMusicTrack;
    public AudioClip menuMusicTrack;
    public AudioClip BossMusic;
    /// <summary>
    /// Offset added to GameLevel in GameLevelLoader to form a build index. With the default 9,
    /// GameLevel 1 loads scene 10.
    /// </summary>
    private float SceneReference;
    public AudioSource introAudio;
    public AudioSource loopAudio;
    /// <summary>
    /// Audio DSP clock time in seconds at which the intro was scheduled. Update compares the
    /// current DSP time against it plus the intro length to decide when to start the loop.
    /// </summary>
    public double transTime;
    /// <summary>
    /// While false, Update keeps checking whether the intro has finished so it can start the loop.
    /// Every music method that takes over the loop source sets it true to stop that handoff.
    /// </summary>
    public bool done;
    public AudioSource cinematicAudio;
    /// <summary>
    /// Sets default file names and starting values. Values saved in the Inspector for public fields
    /// replace these defaults when Unity deserializes the component.
    /// </summary>
    public GameManager()
    {
        this.CashFile = "aa";
        this.hire1File = "ab";
        this.hire2File = "ac";
        this.hire3File = "ad";
        this.OffenseFile = "ae";
        this.DefenseFile = "af";
        this.LevelFile = "ag";
        this.SteerConfigFile = "zo";
        this.SteerSensFile = "zu";
        this.VolumeFile = "js";
        this.TowerOneFile = "ah";
        this.TowerTwoFile = "ai";
        this.TowerThreeFile = "aj";
        this.TowerFourFile = "ak";
        this.TowerFiveFile = "al";
        this.TowerSixFile = "am";
        this.TowerSevenFile = "an";
        this.OneDeliv_1File = "ao";
        this.OneDeliv_2File = "ap";
        this.OneDeliv_3File = "aq";
        this.TwoDeliv_1File = "ar";
        this.TwoDeliv_2File = "as";
        this.TwoDeliv_3File = "at";
        this.ThreeDeliv_1File = "au";
        this.ThreeDeliv_2File = "av";
        this.ThreeDeliv_3File = "aw";
        this.FourDeliv_1File = "ay";
        this.FourDeliv_2File = "az";
        this.FourDeliv_3File = "ba";
        this.FiveDeliv_1File = "bb";
        this.FiveDeliv_2File = "bc";
        this.SixDeliv_1File = "be";
        this.SixDeliv_2File = "bf";
        this.SixDeliv_3File = "bg";
        this.SixDeliv_4File = "bh";
        this.pizzaNum_File = "op";
        this.storynum_File = "oi";
        this.qualitynum_File = "oz";
        this.CurrentCash = 500;
        this.GameLevel = 1;
        this.timeSpeed = 1;
        this.SteerSensitivity = 1;
        this.AudioLevel = 1;
        this.SceneReference = 9;
    }
    /// <summary>
    /// Enforces a single instance. The first GameManager to wake becomes current and is kept alive
    /// across scene loads; any later one destroys its own GameObject.
    /// </summary>
    public virtual void Awake()
    {
        // The current != this test keeps the surviving instance from destroying itself if Awake
        // runs on it again.
        if (current != null && current != this)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
        else
        {
            // The root GameObject is marked rather than the component alone, so the audio sources
            // on it persist with the manager.
            UnityEngine.Object.DontDestroyOnLoad(this.transform.gameObject);
            current = this;
        }
    }
    /// <summary>
    /// Applies the optional resolution clamp and sets the starting volume. It also records the DSP
    /// time so the first intro check in Update has a baseline.
    /// </summary>
    public virtual void Start()
    {
        if (this.ClampResolution)
        {
            Screen.SetResolution(1280, 720, true);
        }
        // Without this baseline, Update would compare against a transTime of 0 and start the loop
        // as soon as the DSP clock passed the intro length.
        transTime = AudioSettings.dspTime;
        this.introAudio.volume = this.AudioLevel;
        this.loopAudio.volume = this.AudioLevel;
    }
    /// <summary>
    /// Restarts game music from the intro. It stops the loop and cinematic sources, schedules the
    /// intro for the current DSP time and puts the main track on the loop source. Clearing done
    /// lets Update start the loop once the intro has run its length.
    /// </summary>
    public virtual void StartMusic()
    {
        this.loopAudio.Stop();
        this.done = false;
        this.cinematicAudio.Stop();
        // transTime is reset here so the handoff timing in Update is measured from this start, not
        // from an earlier intro.
        transTime = AudioSettings.dspTime;
        this.introAudio.PlayScheduled(transTime);
        this.loopAudio.clip = mainMusicTrack;
    }
    /// <summary>
    /// Stops all three music sources and sets done so that Update does not start the loop again
    /// afterwards.
    /// </summary>
    public virtual void StopMusic()
    {
        this.loopAudio.Stop();
        this.done = true;
        this.cinematicAudio.Stop();
        this.introAudio.Stop();
    }
    /// <summary>
    /// Replies with the stored volume through the caller's Volume method.
    /// </summary>
    public virtual void GetVolume(GameObject obj)
    {
        obj.SendMessage("Volume", this.AudioLevel);
    }
    /// <summary>
    /// Replies true through WeaponStatus when any gunner slot or Offense is nonzero. Defense is not
    /// part of the test, so Defense alone still gives false.
    /// </summary>
    public virtual void WeaponState(GameObject obj)
    {
        if (this.Hire_1 != 0 || this.Hire_2 != 0 || this.Hire_3 != 0 || this.Offense != 0)
        {
            obj.SendMessage("WeaponStatus", true);
        }
        else
        {
            obj.SendMessage("WeaponStatus", false);
        }
    }
    /// <summary>
    /// Replies with the stored pizza count through ThisMuchPizza.
    /// </summary>
    public virtual void HowMuchPizza(GameObject obj)
    {
        obj.SendMessage("ThisMuchPizza", this.numberOfPizzas);
    }
    /// <summary>
    /// Maps Defense to a capacity of 0→3, 1→5, 2→7 and 3→10 and replies through ThisPizzaCap. Any
    /// other value, including a fraction such as 1.5 or anything above 3, sends no reply at all.
    /// </summary>
    public virtual void WhatPizzaCap(GameObject obj)
    {
        if (this.Defense == 0)
        {
            obj.SendMessage("ThisPizzaCap", 3);
        }
        if (this.Defense == 1)
        {
            obj.SendMessage("ThisPizzaCap", 5);
        }
        if (this.Defense == 2)
        {
            obj.SendMessage("ThisPizzaCap", 7);
        }
        if (this.Defense == 3)
        {
            obj.SendMessage("ThisPizzaCap", 10);
        }
    }
    /// <summary>
    /// Replies with qualityNum through ThisQuality. StoreQuality sets it, and it is saved and
    /// loaded with the other values.
    /// </summary>
    public virtual void WhatQuality(GameObject obj)
    {
        obj.SendMessage("ThisQuality", this.qualityNum);
    }
    public virtual void StoreQuality(float num)
    {
        this.qualityNum = num;
    }
    /// <summary>
    /// Schedules the loop source on the DSP clock at the current transTime. Update calls it once
    /// the intro length has elapsed.
    /// </summary>
    public virtual void PlayFuk()
    {
        this.loopAudio.PlayScheduled(transTime);
    }
    /// <summary>
    /// Stores the tip that TipHandler and SteerSetting forward later.
    /// </summary>
    public virtual void Tip(float num)
    {
        this.CurTip = num;
    }
    /// <summary>
    /// Restores normal time before quitting so that no slowed or paused scale is left in place
    /// while the application shuts down.
    /// </summary>
    public virtual void ExitGame()
    {
        Time.timeScale = 1F;
        Application.Quit();
    }
    /// <summary>
    /// Sets the target scale that Update eases toward. For a target of 1 it first drops
    /// Time.timeScale to 0.1, so the game visibly ramps back up from slow motion. For any other
    /// target it only changes timeSpeed and lets Update ease from the current scale.
    /// </summary>
    public virtual void TimeScaleSet(float num)
    {
        if (num == 1)
        {
            // num is 1 in this branch, so numAdj is always 0.1 here.
            numAdj = num * 0.1f;
            Time.timeScale = numAdj;
            this.timeSpeed = num;
        }
        else
        {
            this.timeSpeed = num;
        }
    }
    /// <summary>
    /// Sets the scale and the target together. Because they then match, Update performs no easing.
    /// </summary>
    public virtual void TimeImmediate(float num)
    {
        Time.timeScale = num;
        this.timeSpeed = num;
    }
    /// <summary>
    /// Runs two independent jobs each frame: easing the time scale toward timeSpeed, and starting
    /// the looping track once the intro has played for its full length.
    /// </summary>
    public virtual void Update()
    {
        // A zero scale is left alone, so a pause set through TimeImmediate(0) holds. Skipping this
        // case also avoids dividing by zero in the step below.
        if (Time.timeScale != 0)
        {
            if (Time.timeScale != this.timeSpeed)
            {
                // Time.deltaTime already shrinks with timeScale, so dividing by timeScale makes
                // the step about twice the real frame time. For example, at scale 0.1 and 60 fps,
                // deltaTime ≈ 0.00167 and t ≈ 0.033, so the scale moves from 0.1 to about 0.13 on
                // that frame.
                Time.timeScale = Mathf.Lerp (Time.timeScale, this.timeSpeed, Time.deltaTime * (2 / Time.timeScale));
            }
        }
        // Once the handoff has happened, or music was taken over elsewhere, the intro check is
        // skipped. introAudio.clip is read only while done is false.
        if (done)
        {
            return;
        }
        double dspNow = AudioSettings.dspTime;
        // True once the DSP time has passed transTime plus the intro length. For an intro of 30 s
        // scheduled at DSP time 100, this fires on the first frame after 130.
        if (!(dspNow - this.introAudio.clip.length <= transTime))
        {
            PlayFuk();
            // Moves transTime forward by the intro length minus 2. In the example above it becomes
            // 128. If gameMusic later clears done without StartMusic, the next handoff fires once
            // the DSP time passes 158.
            transTime += (this.introAudio.clip.length - 2);
            done = true;
        }
    }
    /// <summary>
    /// Replies with the current cash through the caller's NumberHere method.
    /// </summary>
    public virtual void CheckMoney(GameObject SomeObj)
    {
        SomeObj.SendMessage("NumberHere", this.CurrentCash);
    }
    /// <summary>
    /// Reports one delivery value through MedalCheck, chosen by GameLevel minus one. Keys 1–3
    /// select OneDeliv_1–3, 5–7 select TwoDeliv_1–3 and 9–11 select ThreeDeliv_1–3. Any other key
    /// sends nothing; for example, GameLevel 6 gives key 5 and sends TwoDeliv_1, while GameLevel 5
    /// gives key 4 and sends nothing.
    /// </summary>
    public virtual void CheckMedal(GameObject SomeObj)
    {
        // Float equality is used below, so a fractional GameLevel such as 2.5 matches no branch.
        float medalMarker = GameLevel - 1;
        if (medalMarker == 1)
        {
            SomeObj.SendMessage("MedalCheck", this.OneDeliv_1);
            return;
        }
        else
        {
            if (medalMarker == 2)
            {
                SomeObj.SendMessage("MedalCheck", this.OneDeliv_2);
                return;
            }
            else
            {
                if (medalMarker == 3)
                {
                    SomeObj.SendMessage("MedalCheck", this.OneDeliv_3);
                    return;
                }
                else
                {
                    if (medalMarker == 5)
                    {
                        SomeObj.SendMessage("MedalCheck", this.TwoDeliv_1);
                        return;
                    }
                    else
                    {
                        if (medalMarker == 6)
                        {
                            SomeObj.SendMessage("MedalCheck", this.TwoDeliv_2);
                            return;
                        }
                        else
                        {
                            if (medalMarker == 7)
                            {
                                SomeObj.SendMessage("MedalCheck", this.TwoDeliv_3);
                                return;
                            }
                            else
                            {
                                if (medalMarker == 9)
                                {
                                    SomeObj.SendMessage("MedalCheck", this.ThreeDeliv_1);
                                    return;
                                }
                                else
                                {
                                    if (medalMarker == 10)
                                    {
                                        SomeObj.SendMessage("MedalCheck", this.ThreeDeliv_2);
                                        return;
                                    }
                                    else
                                    {
                                        if (medalMarker == 11)
                                        {
                                            SomeObj.SendMessage("MedalCheck", this.ThreeDeliv_3);
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Walks the progress fields in play order and replies with the index of the first one that is
    /// still zero. The order is Tower1, its three deliveries, Tower2 and so on, ending with Tower7
    /// at index 24. For example, TowerOne=1, OneDeliv_1=2 and OneDeliv_2=0 gives 2.
    /// </summary>
    public virtual void WhatLevelNow(GameObject obj)
    {
        // If every field in the chain is nonzero, including TowerSeven, no branch assigns a value
        // and the reply stays 0.
        int levelMarker = 0;
        if (TowerOne == 0)
        {
            levelMarker = 0;
        }
        else
        {
            if (OneDeliv_1 == 0)
            {
                levelMarker = 1;
            }
            else
            {
                if (OneDeliv_2 == 0)
                {
                    levelMarker = 2;
                }
                else
                {
                    if (OneDeliv_3 == 0)
                    {
                        levelMarker = 3;
                    }
                    else
                    {
                        if (TowerTwo == 0)
                        {
                            levelMarker = 4;
                        }
                        else
                        {
                            if (TwoDeliv_1 == 0)
                            {
                                levelMarker = 5;
                            }
                            else
                            {
                                if (TwoDeliv_2 == 0)
                                {
                                    levelMarker = 6;
                                }
                                else
                                {
                                    if (TwoDeliv_3 == 0)
                                    {
                                        levelMarker = 7;
                                    }
                                    else
                                    {
                                        if (TowerThree == 0)
                                        {
                                            levelMarker = 8;
                                        }
                                        else
                                        {
                                            if (ThreeDeliv_1 == 0)
                                            {
                                                levelMarker = 9;
                                            }
                                            else
                                            {
                                                if (ThreeDeliv_2 == 0)
                                                {
                                                    levelMarker = 10;
                                                }
                                                else
                                                {
                                                    if (ThreeDeliv_3 == 0)
                                                    {
                                                        levelMarker = 11;
                                                    }
                                                    else
                                                    {
                                                        if (TowerFour == 0)
                                                        {
                                                            levelMarker = 12;
                                                        }
                                                        else
                                                        {
                                                            if (FourDeliv_1 == 0)
                                                            {
                                                                levelMarker = 13;
                                                            }
                                                            else
                                                            {
                                                                if (FourDeliv_2 == 0)
                                                                {
                                                                    levelMarker = 14;
                                                                }
                                                                else
                                                                {
                                                                    if (FourDeliv_3 == 0)
                                                                    {
                                                                        levelMarker = 15;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (TowerFive == 0)
                                                                        {
                                                                            levelMarker = 16;
                                                                        }
                                                                        else
                                                                        {
                                                                            if (FiveDeliv_1 == 0)
                                                                            {
                                                                                levelMarker = 17;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (FiveDeliv_2 == 0)
                                                                                {
                                                                                    levelMarker = 18;
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (TowerSix == 0)
                                                                                    {
                                                                                        levelMarker = 19;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (SixDeliv_1 == 0)
                                                                                        {
                                                                                            levelMarker = 20;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (SixDeliv_2 == 0)
                                                                                            {
                                                                                                levelMarker = 21;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (SixDeliv_3 == 0)
                                                                                                {
                                                                                                    levelMarker = 22;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if (SixDeliv_4 == 0)
                                                                                                    {
                                                                                                        levelMarker = 23;
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        if (TowerSeven == 0)
                                                                                                        {
                                                                                                            levelMarker = 24;
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // The reply is sent once, after the whole chain has been evaluated.
        obj.SendMessage("ThisLevelNext", levelMarker);
    }
    /// <summary>
    /// Sets the stage that GameLevelLoader loads and CheckMedal keys on.
    /// </summary>
    public virtual void SetGameLevel(float num)
    {
        GameLevel = num;
    }
    /// <summary>
    /// Replies with GameLevel as a float through ThisLevel.
    /// </summary>
    public virtual void WhatLevel(GameObject obj)
    {
        obj.SendMessage("ThisLevel", GameLevel);
    }
    /// <summary>
    /// Switches the loop source to the menu track. It starts playback only if the source is idle
    /// and plays at full volume regardless of AudioLevel.
    /// </summary>
    public virtual void menuMusic()
    {
        // Setting done keeps Update from starting the loop at an intro time that is no longer
        // relevant.
        done = true;
        this.loopAudio.clip = menuMusicTrack;
        if (!(this.loopAudio.isPlaying))
        {
            this.loopAudio.Play();
        }
        this.loopAudio.volume = 1f;
    }
    /// <summary>
    /// Puts the main track back on the loop source and re-enables Update's intro check. The check
    /// uses whatever transTime was last stored, and nothing is played here directly.
    /// </summary>
    public virtual void gameMusic()
    {
        this.loopAudio.clip = mainMusicTrack;
        done = false;
    }
    /// <summary>
    /// Plays the boss track on the loop source straight away, with done set so that Update's intro
    /// handoff cannot replace it.
    /// </summary>
    public virtual void PlayBossMusic()
    {
        this.loopAudio.clip = BossMusic;
        done = true;
        this.loopAudio.Play();
    }
    /// <summary>
    /// Coroutine, so it must be started with StartCoroutine. Scene 2 stops the cinematic source;
    /// scene 6 plays it and waits before loading. Every path then loads the scene by index,
    /// restores normal time and clears both skip flags.
    /// </summary>
    public virtual IEnumerator FiniteLevelLoader(float num)
    {
        if (num == 2)
        {
            this.cinematicAudio.Stop();
        }
        if (num == 6)
        {
            this.cinematicAudio.Play();
            // WaitForSeconds counts scaled time, so this 4 s delay stretches if Time.timeScale is
            // below 1 at that moment.
            yield return new WaitForSeconds(4f);
        }
        Application.LoadLevel((int)num);
        // Both the scale and the target are reset, so Update does not ease the new scene back
        // toward an old slow-motion target.
        Time.timeScale = 1f;
        this.timeSpeed = 1;
        this.isSkippable = false;
        this.skipOn = false;
        yield break;
    }
    /// <summary>
    /// Loads the stage scene at SceneReference + GameLevel, truncated to int. With the default
    /// offset 9, GameLevel 3 loads index 12, and the -2 set by NewGame would give index 7.
    /// </summary>
    public virtual void GameLevelLoader()
    {
        Application.LoadLevel((int)(SceneReference + GameLevel));
        Time.timeScale = 1f;
        this.timeSpeed = 1;
        // Music is started only when both the intro and the loop are silent, so music that is
        // already playing carries on across stage loads instead of restarting.
        if (!(this.introAudio.isPlaying) && !(this.loopAudio.isPlaying))
        {
            StartMusic();
        }
    }
    /// <summary>
    /// Marks the current scene as skippable for later IntroHandler calls. FiniteLevelLoader clears
    /// the mark on the next load.
    /// </summary>
    public virtual void Skippable()
    {
        this.isSkippable = true;
    }
    /// <summary>
    /// Toggles skipOn and tells the caller which state it entered: Skip when turning on, StopSkip
    /// when turning off.
    /// </summary>
    public virtual void StartSkippingLevel(GameObject intHandObj)
    {
        if (!(this.skipOn))
        {
            this.skipOn = true;
            intHandObj.SendMessage("Skip");
        }
        else
        {
            this.skipOn = false;
            intHandObj.SendMessage("StopSkip");
        }
    }
    /// <summary>
    /// Records that the tutorial has been completed. IntroHandler, TipHandler and SteerSetting
    /// check this flag.
    /// </summary>
    public virtual void TutorialOver()
    {
        this.SkipTutorial = true;
    }
    /// <summary>
    /// Does nothing unless Skippable has been called. Otherwise it always sends CanSkipPopup, then
    /// also sends TutorialOver and Skip when those flags are set, so skipping stays active across
    /// scenes.
    /// </summary>
    public virtual void IntroHandler(GameObject intHandObj)
    {
        if (this.isSkippable)
        {
            intHandObj.SendMessage("CanSkipPopup");
            if (this.SkipTutorial)
            {
                intHandObj.SendMessage("TutorialOver");
            }
            if (this.skipOn)
            {
                intHandObj.SendMessage("Skip");
            }
        }
    }
    /// <summary>
    /// Replies with the stored tip through NumberHere only when the tutorial is done and skipping
    /// is on; otherwise the caller gets no message.
    /// </summary>
    public virtual void TipHandler(GameObject tipCounter)
    {
        if (this.SkipTutorial && this.skipOn)
        {
            tipCounter.SendMessage("NumberHere", this.CurTip);
        }
    }
    /// <summary>
    /// Always replies with the steering configuration. It also sends the stored tip under the same
    /// two conditions as TipHandler.
    /// </summary>
    public virtual void SteerSetting(GameObject reader)
    {
        reader.SendMessage("SteerNum", this.SteerConfig);
        if (this.SkipTutorial && this.skipOn)
        {
            reader.SendMessage("TipNumber", this.CurTip);
        }
    }
    /// <summary>
    /// Replies with the steering sensitivity through SteerSense.
    /// </summary>
    public virtual void SteerSense(GameObject reader)
    {
        reader.SendMessage("SteerSense", this.SteerSensitivity);
    }
    /// <summary>
    /// Chooses the story number from the highest tower whose value is exactly 1, so a tower stored
    /// as 2 is passed over. It then replies StoryHere the first time after a tower change, or
    /// NoStory after that.
    /// </summary>
    public virtual void StoryTime(GameObject reader)
    {
        // The checks run from the highest tower down, so the latest finished tower wins. With
        // towers One and Three both at 1, newStory becomes 3.
        if (TowerSeven == 1)
        {
            newStory = 7;
        }
        else
        {
            if (TowerSix == 1)
            {
                newStory = 6;
            }
            else
            {
                if (TowerFive == 1)
                {
                    newStory = 5;
                }
                else
                {
                    if (TowerFour == 1)
                    {
                        newStory = 4;
                    }
                    else
                    {
                        if (TowerThree == 1)
                        {
                            newStory = 3;
                        }
                        else
                        {
                            if (TowerTwo == 1)
                            {
                                newStory = 2;
                            }
                            else
                            {
                                if (TowerOne == 1)
                                {
                                    newStory = 1;
                                }
                                else
                                {
                                    newStory = 0;
                                }
                            }
                        }
                    }
                }
            }
        }
        // storySeen is set only on the StoryHere path, so each StoreTower call allows exactly one
        // full story before falling back to NoStory.
        if (this.storySeen)
        {
            this.introAudio.Stop();
            reader.SendMessage("NoStory", newStory);
            return;
        }
        else
        {
            // The loop source is stopped only here, so the story plays without the game track,
            // while the NoStory path leaves the loop running.
            this.introAudio.Stop();
            this.loopAudio.Stop();
            reader.SendMessage("StoryHere", newStory);
            this.storySeen = true;
        }
    }
    public virtual void NewStory(int num)
    {
    }
    /// <summary>
    /// Writes each value to its own file as a single text line, created or overwritten under
    /// persistentDataPath. An I/O exception partway through leaves the earlier files written and
    /// the later ones untouched.
    /// </summary>
    public virtual void SaveAllFiles()
    {
        // The path is persistentDataPath, "/" and the file name joined as strings.
        StreamWriter SaveCashFile = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), CashFile));
        SaveCashFile.WriteLine(this.CurrentCash);
        SaveCashFile.Close();
        StreamWriter SaveHire1File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), hire1File));
        SaveHire1File.WriteLine(this.Hire_1);
        SaveHire1File.Close();
        StreamWriter SaveHire2File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), hire2File));
        SaveHire2File.WriteLine(this.Hire_2);
        SaveHire2File.Close();
        StreamWriter SaveHire3File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), hire3File));
        SaveHire3File.WriteLine(this.Hire_3);
        SaveHire3File.Close();
        StreamWriter SaveOffenseFile = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), OffenseFile));
        SaveOffenseFile.WriteLine(this.Offense);
        SaveOffenseFile.Close();
        StreamWriter SaveDefenseFile = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), DefenseFile));
        SaveDefenseFile.WriteLine(this.Defense);
        SaveDefenseFile.Close();
        StreamWriter SaveLevelFile = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), LevelFile));
        SaveLevelFile.WriteLine(this.GameLevel);
        SaveLevelFile.Close();
        StreamWriter SaveSteerConfigFile = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), SteerConfigFile));
        SaveSteerConfigFile.WriteLine(this.SteerConfig);
        SaveSteerConfigFile.Close();
        StreamWriter SaveSteerSensFile = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), SteerSensFile));
        SaveSteerSensFile.WriteLine(this.SteerSensitivity);
        SaveSteerSensFile.Close();
        StreamWriter SaveVolumeFile = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), VolumeFile));
        SaveVolumeFile.WriteLine(this.AudioLevel);
        SaveVolumeFile.Close();
        StreamWriter SavePizzaNumFile = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), pizzaNum_File));
        SavePizzaNumFile.WriteLine(this.numberOfPizzas);
        SavePizzaNumFile.Close();
        StreamWriter SaveQualityNumFile = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), qualitynum_File));
        SaveQualityNumFile.WriteLine(this.qualityNum);
        SaveQualityNumFile.Close();
        StreamWriter SaveTowerOneFile = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TowerOneFile));
        SaveTowerOneFile.WriteLine(this.TowerOne);
        SaveTowerOneFile.Close();
        StreamWriter SaveTowerTwoFile = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TowerTwoFile));
        SaveTowerTwoFile.WriteLine(this.TowerTwo);
        SaveTowerTwoFile.Close();
        StreamWriter SaveTowerThreeFile = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TowerThreeFile));
        SaveTowerThreeFile.WriteLine(this.TowerThree);
        SaveTowerThreeFile.Close();
        StreamWriter SaveTowerFourFile = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TowerFourFile));
        SaveTowerFourFile.WriteLine(this.TowerFour);
        SaveTowerFourFile.Close();
        StreamWriter SaveTowerFiveFile = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TowerFiveFile));
        SaveTowerFiveFile.WriteLine(this.TowerFive);
        SaveTowerFiveFile.Close();
        StreamWriter SaveTowerSixFile = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TowerSixFile));
        SaveTowerSixFile.WriteLine(this.TowerSix);
        SaveTowerSixFile.Close();
        StreamWriter SaveTowerSevenFile = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TowerSevenFile));
        SaveTowerSevenFile.WriteLine(this.TowerSeven);
        SaveTowerSevenFile.Close();
        StreamWriter SaveOneDeliv_1File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), OneDeliv_1File));
        SaveOneDeliv_1File.WriteLine(this.OneDeliv_1);
        SaveOneDeliv_1File.Close();
        StreamWriter SaveOneDeliv_2File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), OneDeliv_2File));
        SaveOneDeliv_2File.WriteLine(this.OneDeliv_2);
        SaveOneDeliv_2File.Close();
        StreamWriter SaveOneDeliv_3File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), OneDeliv_3File));
        SaveOneDeliv_3File.WriteLine(this.OneDeliv_3);
        SaveOneDeliv_3File.Close();
        StreamWriter SaveTwoDeliv_1File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TwoDeliv_1File));
        SaveTwoDeliv_1File.WriteLine(this.TwoDeliv_1);
        SaveTwoDeliv_1File.Close();
        StreamWriter SaveTwoDeliv_2File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TwoDeliv_2File));
        SaveTwoDeliv_2File.WriteLine(this.TwoDeliv_2);
        SaveTwoDeliv_2File.Close();
        StreamWriter SaveTwoDeliv_3File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TwoDeliv_3File));
        SaveTwoDeliv_3File.WriteLine(this.TwoDeliv_3);
        SaveTwoDeliv_3File.Close();
        StreamWriter SaveThreeDeliv_1File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), ThreeDeliv_1File));
        SaveThreeDeliv_1File.WriteLine(this.ThreeDeliv_1);
        SaveThreeDeliv_1File.Close();
        StreamWriter SaveThreeDeliv_2File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), ThreeDeliv_2File));
        SaveThreeDeliv_2File.WriteLine(this.ThreeDeliv_2);
        SaveThreeDeliv_2File.Close();
        StreamWriter SaveThreeDeliv_3File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), ThreeDeliv_3File));
        SaveThreeDeliv_3File.WriteLine(this.ThreeDeliv_3);
        SaveThreeDeliv_3File.Close();
        StreamWriter SaveFourDeliv_1File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), FourDeliv_1File));
        SaveFourDeliv_1File.WriteLine(this.FourDeliv_1);
        SaveFourDeliv_1File.Close();
        StreamWriter SaveFourDeliv_2File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), FourDeliv_2File));
        SaveFourDeliv_2File.WriteLine(this.FourDeliv_2);
        SaveFourDeliv_2File.Close();
        StreamWriter SaveFourDeliv_3File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), FourDeliv_3File));
        SaveFourDeliv_3File.WriteLine(this.FourDeliv_3);
        SaveFourDeliv_3File.Close();
        StreamWriter SaveFiveDeliv_1File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), FiveDeliv_1File));
        SaveFiveDeliv_1File.WriteLine(this.FiveDeliv_1);
        SaveFiveDeliv_1File.Close();
        StreamWriter SaveFiveDeliv_2File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), FiveDeliv_2File));
        SaveFiveDeliv_2File.WriteLine(this.FiveDeliv_2);
        SaveFiveDeliv_2File.Close();
        StreamWriter SaveSixDeliv_1File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), SixDeliv_1File));
        SaveSixDeliv_1File.WriteLine(this.SixDeliv_1);
        SaveSixDeliv_1File.Close();
        StreamWriter SaveSixDeliv_2File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), SixDeliv_2File));
        SaveSixDeliv_2File.WriteLine(this.SixDeliv_2);
        SaveSixDeliv_2File.Close();
        StreamWriter SaveSixDeliv_3File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), SixDeliv_3File));
        SaveSixDeliv_3File.WriteLine(this.SixDeliv_3);
        SaveSixDeliv_3File.Close();
        StreamWriter SaveSixDeliv_4File = new StreamWriter(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), SixDeliv_4File));
        SaveSixDeliv_4File.WriteLine(this.SixDeliv_4);
        SaveSixDeliv_4File.Close();
    }
    /// <summary>
    /// Reads back each file written by SaveAllFiles, in the same order. Fields are assigned as they
    /// are read, so a missing file or an unparsable line throws and leaves the earlier fields
    /// loaded and the later ones at their previous values.
    /// </summary>
    public virtual void LoadAllFiles()
    {
        StreamReader LoadFile;
        // ReadLine returns only the first line, and float.Parse throws if that line is empty or
        // the file has no lines.
        this.CurrentCash = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), CashFile))).ReadLine());
        LoadFile.Close();
        this.Hire_1 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), hire1File))).ReadLine());
        LoadFile.Close();
        this.Hire_2 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), hire2File))).ReadLine());
        LoadFile.Close();
        this.Hire_3 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), hire3File))).ReadLine());
        LoadFile.Close();
        this.Offense = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), OffenseFile))).ReadLine());
        LoadFile.Close();
        this.Defense = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), DefenseFile))).ReadLine());
        LoadFile.Close();
        this.GameLevel = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), LevelFile))).ReadLine());
        LoadFile.Close();
        this.SteerConfig = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), SteerConfigFile))).ReadLine());
        LoadFile.Close();
        this.SteerSensitivity = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), SteerSensFile))).ReadLine());
        LoadFile.Close();
        this.AudioLevel = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), VolumeFile))).ReadLine());
        LoadFile.Close();
        // The count is parsed as a float and then truncated toward zero to an int.
        this.numberOfPizzas = (int)float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), pizzaNum_File))).ReadLine());
        LoadFile.Close();
        this.qualityNum = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), qualitynum_File))).ReadLine());
        LoadFile.Close();
        this.TowerOne = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TowerOneFile))).ReadLine());
        LoadFile.Close();
        this.TowerTwo = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TowerTwoFile))).ReadLine());
        LoadFile.Close();
        this.TowerThree = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TowerThreeFile))).ReadLine());
        LoadFile.Close();
        this.TowerFour = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TowerFourFile))).ReadLine());
        LoadFile.Close();
        this.TowerFive = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TowerFiveFile))).ReadLine());
        LoadFile.Close();
        this.TowerSix = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TowerSixFile))).ReadLine());
        LoadFile.Close();
        this.TowerSeven = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TowerSevenFile))).ReadLine());
        LoadFile.Close();
        this.OneDeliv_1 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), OneDeliv_1File))).ReadLine());
        LoadFile.Close();
        this.OneDeliv_2 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), OneDeliv_2File))).ReadLine());
        LoadFile.Close();
        this.OneDeliv_3 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), OneDeliv_3File))).ReadLine());
        LoadFile.Close();
        this.TwoDeliv_1 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TwoDeliv_1File))).ReadLine());
        LoadFile.Close();
        this.TwoDeliv_2 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TwoDeliv_2File))).ReadLine());
        LoadFile.Close();
        this.TwoDeliv_3 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), TwoDeliv_3File))).ReadLine());
        LoadFile.Close();
        this.ThreeDeliv_1 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), ThreeDeliv_1File))).ReadLine());
        LoadFile.Close();
        this.ThreeDeliv_2 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), ThreeDeliv_2File))).ReadLine());
        LoadFile.Close();
        this.ThreeDeliv_3 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), ThreeDeliv_3File))).ReadLine());
        LoadFile.Close();
        this.FourDeliv_1 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), FourDeliv_1File))).ReadLine());
        LoadFile.Close();
        this.FourDeliv_2 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), FourDeliv_2File))).ReadLine());
        LoadFile.Close();
        this.FourDeliv_3 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), FourDeliv_3File))).ReadLine());
        LoadFile.Close();
        this.FiveDeliv_1 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), FiveDeliv_1File))).ReadLine());
        LoadFile.Close();
        this.FiveDeliv_2 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), FiveDeliv_2File))).ReadLine());
        LoadFile.Close();
        this.SixDeliv_1 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), SixDeliv_1File))).ReadLine());
        LoadFile.Close();
        this.SixDeliv_2 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), SixDeliv_2File))).ReadLine());
        LoadFile.Close();
        this.SixDeliv_3 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), SixDeliv_3File))).ReadLine());
        LoadFile.Close();
        this.SixDeliv_4 = float.Parse((LoadFile = new StreamReader(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), SixDeliv_4File))).ReadLine());
        LoadFile.Close();
    }
    /// <summary>
    /// Overwrites the pizza count with no range check.
    /// </summary>
    public virtual void StorePizza(int num)
    {
        this.numberOfPizzas = num;
    }
    /// <summary>
    /// Overwrites cash outright; callers pass the new total, not an amount to add.
    /// </summary>
    public virtual void StoreCash(float num)
    {
        this.CurrentCash = num;
    }
    public virtual void StoreGunner1(float Gunner)
    {
        this.Hire_1 = Gunner;
    }
    public virtual void StoreGunner2(float Gunner)
    {
        this.Hire_2 = Gunner;
    }
    public virtual void StoreGunner3(float Gunner)
    {
        this.Hire_3 = Gunner;
    }
    public virtual void StoreOff(float OffenseStore)
    {
        this.Offense = OffenseStore;
    }
    public virtual void StoreDef(float DefenseStore)
    {
        this.Defense = DefenseStore;
    }
    public virtual void StoreSteer(float num)
    {
        this.SteerConfig = num;
    }
    public virtual void StoreSteerSens(float num)
    {
        this.SteerSensitivity = num;
    }
    /// <summary>
    /// Stores the volume and applies it right away to the intro and loop sources. The menu track
    /// set by menuMusic is later forced back to 1.
    /// </summary>
    public virtual void StoreVolume(float num)
    {
        this.AudioLevel = num;
        this.introAudio.volume = this.AudioLevel;
        this.loopAudio.volume = this.AudioLevel;
    }
    /// <summary>
    /// Each StoreTower method sets its tower value and clears storySeen, so StoryTime will send the
    /// story for the new state.
    /// </summary>
    public virtual void StoreTowerOne(float num)
    {
        this.TowerOne = num;
        storySeen = false;
    }
    public virtual void StoreTowerTwo(float num)
    {
        this.TowerTwo = num;
        storySeen = false;
    }
    public virtual void StoreTowerThree(float num)
    {
        this.TowerThree = num;
        storySeen = false;
    }
    public virtual void StoreTowerFour(float num)
    {
        this.TowerFour = num;
        storySeen = false;
    }
    public virtual void StoreTowerFive(float num)
    {
        this.TowerFive = num;
        storySeen = false;
    }
    public virtual void StoreTowerSix(float num)
    {
        this.TowerSix = num;
        storySeen = false;
    }
    public virtual void StoreTowerSeven(float num)
    {
        this.TowerSeven = num;
        storySeen = false;
    }
    /// <summary>
    /// Each StoreXDeliv method keeps only an improvement: the value changes only when the new
    /// number is strictly greater. With 2 stored, passing 1 or 2 leaves 2, and passing 3 stores 3.
    /// </summary>
    public virtual void StoreOneDeliv_1(float num)
    {
        if (!(num <= OneDeliv_1))
        {
            this.OneDeliv_1 = num;
        }
    }
    public virtual void StoreOneDeliv_2(float num)
    {
        if (!(num <= OneDeliv_2))
        {
            this.OneDeliv_2 = num;
        }
    }
    public virtual void StoreOneDeliv_3(float num)
    {
        if (!(num <= OneDeliv_3))
        {
            this.OneDeliv_3 = num;
        }
    }
    public virtual void StoreTwoDeliv_1(float num)
    {
        if (!(num <= TwoDeliv_1))
        {
            this.TwoDeliv_1 = num;
        }
    }
    public virtual void StoreTwoDeliv_2(float num)
    {
        if (!(num <= TwoDeliv_2))
        {
            this.TwoDeliv_2 = num;
        }
    }
    public virtual void StoreTwoDeliv_3(float num)
    {
        if (!(num <= TwoDeliv_3))
        {
            this.TwoDeliv_3 = num;
        }
    }
    public virtual void StoreThreeDeliv_1(float num)
    {
        if (!(num <= ThreeDeliv_1))
        {
            this.ThreeDeliv_1 = num;
        }
    }
    public virtual void StoreThreeDeliv_2(float num)
    {
        if (!(num <= ThreeDeliv_2))
        {
            this.ThreeDeliv_2 = num;
        }
    }
    public virtual void StoreThreeDeliv_3(float num)
    {
        if (!(num <= ThreeDeliv_3))
        {
            this.ThreeDeliv_3 = num;
        }
    }
    public virtual void StoreFourDeliv_1(float num)
    {
        if (!(num <= FourDeliv_1))
        {
            this.FourDeliv_1 = num;
        }
    }
    public virtual void StoreFourDeliv_2(float num)
    {
        if (!(num <= FourDeliv_2))
        {
            this.FourDeliv_2 = num;
        }
    }
    public virtual void StoreFourDeliv_3(float num)
    {
        if (!(num <= FourDeliv_3))
        {
            this.FourDeliv_3 = num;
        }
    }
    public virtual void StoreFiveDeliv_1(float num)
    {
        if (!(num <= FiveDeliv_1))
        {
            this.FiveDeliv_1 = num;
        }
    }
    public virtual void StoreFiveDeliv_2(float num)
    {
        if (!(num <= FiveDeliv_2))
        {
            this.FiveDeliv_2 = num;
        }
    }
    /// <summary>
    /// Tower six has four delivery slots, where tower five has two and the others have three. The
    /// lists in WhatLevelNow and LevelSelectionData follow the same counts.
    /// </summary>
    public virtual void StoreSixDeliv_1(float num)
    {
        if (!(num <= SixDeliv_1))
        {
            this.SixDeliv_1 = num;
        }
    }
    public virtual void StoreSixDeliv_2(float num)
    {
        if (!(num <= SixDeliv_2))
        {
            this.SixDeliv_2 = num;
        }
    }
    public virtual void StoreSixDeliv_3(float num)
    {
        if (!(num <= SixDeliv_3))
        {
            this.SixDeliv_3 = num;
        }
    }
    public virtual void StoreSixDeliv_4(float num)
    {
        if (!(num <= SixDeliv_4))
        {
            this.SixDeliv_4 = num;
        }
    }
    /// <summary>
    /// Sends the loadout to the caller. InstDriver is always sent, and then only the gunner,
    /// offense and defense values that are nonzero, so an empty slot sends no message at all.
    /// </summary>
    public virtual void FloatReader(GameObject reader)
    {
        // InstDriver is sent first with no argument, before any of the optional values.
        reader.SendMessage("InstDriver");
        if (this.Hire_1 != 0)
        {
            reader.SendMessage("Gunner_FrontPass", this.Hire_1);
        }
        if (this.Hire_2 != 0)
        {
            reader.SendMessage("Gunner_BackDriv", this.Hire_2);
        }
        if (this.Hire_3 != 0)
        {
            reader.SendMessage("Gunner_BackPass", this.Hire_3);
        }
        if (this.Offense != 0)
        {
            reader.SendMessage("OffenseNum", this.Offense);
        }
        if (this.Defense != 0)
        {
            reader.SendMessage("DefenseNum", this.Defense);
        }
    }
    /// <summary>
    /// Sends all seven tower values and all eighteen delivery values to the menu, one message each,
    /// every time, including values that are zero.
    /// </summary>
    public virtual void LevelSelectionData(GameObject menuObj)
    {
        menuObj.SendMessage("T1float", this.TowerOne);
        menuObj.SendMessage("T2float", this.TowerTwo);
        menuObj.SendMessage("T3float", this.TowerThree);
        menuObj.SendMessage("T4float", this.TowerFour);
        menuObj.SendMessage("T5float", this.TowerFive);
        menuObj.SendMessage("T6float", this.TowerSix);
        menuObj.SendMessage("T7float", this.TowerSeven);
        menuObj.SendMessage("_1D1float", this.OneDeliv_1);
        menuObj.SendMessage("_1D2float", this.OneDeliv_2);
        menuObj.SendMessage("_1D3float", this.OneDeliv_3);
        menuObj.SendMessage("_2D1float", this.TwoDeliv_1);
        menuObj.SendMessage("_2D2float", this.TwoDeliv_2);
        menuObj.SendMessage("_2D3float", this.TwoDeliv_3);
        menuObj.SendMessage("_3D1float", this.ThreeDeliv_1);
        menuObj.SendMessage("_3D2float", this.ThreeDeliv_2);
        menuObj.SendMessage("_3D3float", this.ThreeDeliv_3);
        menuObj.SendMessage("_4D1float", this.FourDeliv_1);
        menuObj.SendMessage("_4D2float", this.FourDeliv_2);
        menuObj.SendMessage("_4D3float", this.FourDeliv_3);
        menuObj.SendMessage("_5D1float", this.FiveDeliv_1);
        menuObj.SendMessage("_5D2float", this.FiveDeliv_2);
        menuObj.SendMessage("_6D1float", this.SixDeliv_1);
        menuObj.SendMessage("_6D2float", this.SixDeliv_2);
        menuObj.SendMessage("_6D3float", this.SixDeliv_3);
        menuObj.SendMessage("_6D4float", this.SixDeliv_4);
    }
    /// <summary>
    /// Stops the intro and loop sources and resets cash, pizza count, level, towers, deliveries and
    /// upgrades in memory. Nothing is written to disk until SaveAllFiles runs. Settings, quality,
    /// storySeen and the tutorial and skip flags are left as they are.
    /// </summary>
    public virtual void NewGame()
    {
        this.introAudio.Stop();
        this.loopAudio.Stop();
        numberOfPizzas = 0;
        // GameLevel becomes -2, so GameLevelLoader would load scene index 7 and CheckMedal would
        // use key -3, which matches no branch.
        GameLevel = -2;
        this.CurrentCash = 500;
        TowerOne = 0;
        TowerTwo = 0;
        TowerThree = 0;
        TowerFour = 0;
        TowerFive = 0;
        TowerSix = 0;
        TowerSeven = 0;
        OneDeliv_1 = 0;
        OneDeliv_2 = 0;
        OneDeliv_3 = 0;
        TwoDeliv_1 = 0;
        TwoDeliv_2 = 0;
        TwoDeliv_3 = 0;
        ThreeDeliv_1 = 0;
        ThreeDeliv_2 = 0;
        ThreeDeliv_3 = 0;
        FourDeliv_1 = 0;
        FourDeliv_2 = 0;
        FourDeliv_3 = 0;
        FiveDeliv_1 = 0;
        FiveDeliv_2 = 0;
        SixDeliv_1 = 0;
        SixDeliv_2 = 0;
        SixDeliv_3 = 0;
        SixDeliv_4 = 0;
        this.Hire_1 = 0;
        this.Hire_2 = 0;
        this.Hire_3 = 0;
        this.Offense = 0;
        this.Defense = 0;
    }
    public virtual void Main()
    {
    }
}
