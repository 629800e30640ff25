/*
 * Runs one train-driving level for levels 3, 8, 10 and 12. Start skins the saved train choice,
 * gives the player's mover and any extra trains their routes, and hides other levels' boards,
 * obstacles, signals and audiences. Event1 advances a four-stage intro camera sequence, tracked in
 * StartProgress. When the intro ends the main camera and controls appear and a 200-second
 * countdown starts. The numbered EventN methods then react to the name of moveRef's current path:
 * they switch routes from Slider2, open horn, bell and brake windows, send other trains off and
 * change the signal blinking. Speed and brake requests ramp moveRef in quarter-second coroutine
 * steps, Update turns a slowed stop into a result, and LevelPassFailFunc settles XP, coins, saved
 * progress, panels and ads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;

/// <summary>
/// All level state lives in instance fields changed by Unity callbacks, button handlers and
/// coroutines. Most coroutines do not loop: each one ends by calling StartCoroutine on itself, so a
/// chain stops once its guard flag or condition fails.
/// </summary>
public class Lvl3 : MonoBehaviour
{
    /// <summary>
    /// Spline mover whose speed the ramps change, Update watches and the readout shows as speed
    /// times 8, rounded to one decimal. Example: speed 2.5 reads "20 Km/h".
    /// </summary>
    [HideInInspector]
    public SWS.splineMove moveRef;

    /// <summary>
    /// Movers for the other trains. moveRef2 moves Train2 in level 8, moveRef3 and moveRef4 move
    /// Train3 and Train4 in level 12, and moveRef5 moves Train5 in level 10. Start assigns paths
    /// only to the movers the level uses, but a train collision calls ChangeSpeed(0) on all four.
    /// </summary>
    [HideInInspector]
    public SWS.splineMove moveRef2, moveRef3, moveRef4, moveRef5;

    /// <summary>
    /// Start activates at most one engine, chosen by the saved SelectedTrain value. TrainEngine2
    /// serves three train types, each with a different material on its first child's renderer.
    /// </summary>
    public GameObject TrainEngine1, TrainEngine2, TrainEngine3;
    /// <summary>
    /// Start recolours only carriages 0 and 1. BoggyMats is indexed 0 to 6, one per train type, and
    /// TrainMats 0 to 8.
    /// </summary>
    public GameObject[] TrainBoggies;
    public Material[] TrainMats, BoggyMats;

    /// <summary>
    /// Event1 reads the path container names of these four movers to tell which intro stage has
    /// finished. It reads only this unsuffixed set, even in levels 10 and 12.
    /// </summary>
    [HideInInspector]
    public SWS.splineMove moveRefStartCamera1, moveRefStartCamera2, moveRefStartCamera3, moveRefStartCamera4;

    [HideInInspector]
    public SWS.splineMove moveRefStartCamera1_10, moveRefStartCamera2_10, moveRefStartCamera3_10, moveRefStartCamera4_10;

    [HideInInspector]
    public SWS.splineMove moveRefStartCamera1_12, moveRefStartCamera2_12, moveRefStartCamera3_12, moveRefStartCamera4_12;

    /// <summary>
    /// SignalLightBool is the blink phase shared by all SignalBlink chains: when true the next tick
    /// lights the signal, when false it turns it off. SignalLightStillBlinkBool lets a chain
    /// restart itself; callers clear it to end the chain.
    /// </summary>
    bool SignalLightBool = true, SignalLightStillBlinkBool = true;
    public GameObject Train2, Train3, Train4, Train5, CameraMain;
    /// <summary>
    /// Intro camera sets, four stages each. Levels 3 and 8 use the unsuffixed set, level 10 uses
    /// the _12 set and level 12 uses the _10 set.
    /// </summary>
    public GameObject StartCamera1, StartCamera2, StartCamera3, StartCamera4;
    public GameObject StartCamera1_10, StartCamera2_10, StartCamera3_10, StartCamera4_10;
    public GameObject StartCamera1_12, StartCamera2_12, StartCamera3_12, StartCamera4_12;

    /// <summary>
    /// Per-level scenery groups. Start only deactivates groups that belong to other levels and
    /// never activates the current level's groups.
    /// </summary>
    public GameObject[] Audience_Lvl3, Audience_Lvl8, Audience_Lvl10, Audience_Lvl12;
    public GameObject Btn_SkipInitialCameraMovementGO;
    /// <summary>
    /// The brake button sets Slider to 0, and the brake chain continues only while Slider stays at
    /// 0. Junction events read Slider2: a value above 1 or below 1 picks one of two routes, and
    /// exactly 1 keeps the current path.
    /// </summary>
    public GameObject ButtonClickAudioGO, Slider, Slider2, HornGO, BellGO, BrakeGO, ExplosionGO, ExplosionMissionFailedGO;
    /// <summary>
    /// On-screen controls that ShowHideGUI shows or hides together.
    /// </summary>
    public GameObject PauseGOGO, CameraChangeGOGO, HornGOGO, BellGOGO, BrakeGOGO;
    public GameObject PanelPause, PanelFail, PanelPass, PanelMoreStations;
    /// <summary>
    /// Highlight backgrounds for the bell, horn and brake buttons. BlinkBGOn shows a background and
    /// BlinkCO toggles its first child on and off.
    /// </summary>
    public GameObject BlinkBell, BlinkHorn, BlinkBrake;
    /// <summary>
    /// True while the brake prompt should blink. Approach events set it; BlinkOff clears it.
    /// </summary>
    bool BlinkBrakeBoolOnOff;
    /// <summary>
    /// Start disables TrainStopDummy[1] in levels 3 and 8 and TrainStopDummy[0] in level 12. It
    /// disables neither in level 10.
    /// </summary>
    public GameObject[] TrainStopDummy;
    public GameObject ExplosionPSGO0, ExplosionPSGO1, ExplosionPSGO2;

    /// <summary>
    /// Route keys into SWS.WaypointManager.Paths. pathNameb to pathNameq are the targets the EventN
    /// methods switch moveRef onto at junctions.
    /// </summary>
    [HideInInspector]
    public string pathNamea, pathNameb, pathNamec, pathNamed, pathNamee, pathNamef, pathNameg, pathNameh;

    [HideInInspector]
    public string pathNamei, pathNamej, pathNamek, pathNamel, pathNamem, pathNamen, pathNameo, pathNamep;

    [HideInInspector]
    public string pathNameq;

    [HideInInspector]
    public string pathNameTrain2, pathNameTrain3, pathNameTrain4, pathNameTrain5;

    [HideInInspector]
    public string pathStartCamera1, pathStartCamera2, pathStartCamera3, pathStartCamera4;

    [HideInInspector]
    public string pathStartCamera1_10, pathStartCamera2_10, pathStartCamera3_10, pathStartCamera4_10;

    [HideInInspector]
    public string pathStartCamera1_12, pathStartCamera2_12, pathStartCamera3_12, pathStartCamera4_12;
    
    /// <summary>
    /// Player routes: pathContainer1 for level 3, pathContainer2 for level 8, pathContainer3 for
    /// level 12 and pathContainer4 for level 10.
    /// </summary>
    [HideInInspector]
    public SWS.PathManager pathContainer1, pathContainer2, pathContainer3, pathContainer4;

    [HideInInspector]
    public SWS.PathManager pathContainerTrain2, pathContainerTrain3, pathContainerTrain4, pathContainerTrain5;

    [HideInInspector]
    public SWS.PathManager pathContainerStartCamera1, pathContainerStartCamera2, pathContainerStartCamera3, pathContainerStartCamera4;

    [HideInInspector]
    public SWS.PathManager pathContainerStartCamera1_10, pathContainerStartCamera2_10, pathContainerStartCamera3_10, pathContainerStartCamera4_10;

    [HideInInspector]
    public SWS.PathManager pathContainerStartCamera1_12, pathContainerStartCamera2_12, pathContainerStartCamera3_12, pathContainerStartCamera4_12;

    public GameObject[] SignBoardTurnsLevel_3, SignBoardTurnsLevel_8, SignBoardTurnsLevel_10, SignBoardTurnsLevel_12;
    public GameObject[] SignBoardStopLevel_3, SignBoardStopLevel_8, SignBoardStopLevel_10, SignBoardStopLevel_12;
    public GameObject[] ObstaclesLevel_3, ObstaclesLevel_8, ObstaclesLevel_10, ObstaclesLevel_12;
    public GameObject[] SignalsLevel_3, SignalsLevel_8, SignalsLevel_10, SignalsLevel_12;
    /// <summary>
    /// SignalBlink and ChangeSignalBlink write these into material slots 1 and 2 of every signal
    /// renderer, so each signal needs at least three material slots.
    /// </summary>
    public Material SignalMatRed, SignalMatGreen, SignalMatOff;
    /// <summary>
    /// Countdown in seconds. CountDownTimerCO decrements it before each one-second wait, so the
    /// first value shown is 199.
    /// </summary>
    int TimeLeft = 200;
    /// <summary>
    /// HornForMoneyDone and BellForMoneyDone mark an open reward window: an event opens it, a
    /// button press inside it pays XP, and a later event closes it. TrainStop marks a pending
    /// station stop that Update resolves once the train is slow enough.
    /// </summary>
    bool HornForMoneyDone, BellForMoneyDone, TrainStop;
    /// <summary>
    /// LevelPassFail is 0 while playing, 1 after a pass and 2 after a crash. StartProgress counts
    /// intro stages from 0 to 4, where 4 means driving has begun. StationsLeft counts the stops
    /// still to make.
    /// </summary>
    int LevelPassFail, StartProgress, StationsLeft;
    /// <summary>
    /// CollisionDone lets only the first obstacle or train collision count. FlipFlop is the on/off
    /// phase shared by every BlinkCO chain.
    /// </summary>
    bool CollisionDone, FlipFlop;
    /// <summary>
    /// Set when the countdown starts, so the last intro stage and the skip button cannot both start
    /// one.
    /// </summary>
    bool CountDownTimerBool;
    /// <summary>
    /// Cycles through 1, 2 and 3, one value per onboard camera placement.
    /// </summary>
    int TrainCameraCurrentPosition = 1;
    public Text Txt_XPTransition, Txt_XP, Txt_Time, Txt_Speed;
    /// <summary>
    /// SpeedGap and SpeedStep are scratch fields that both ChangeSpeedCO and BrakePressedCO write.
    /// WantedSpeed holds the latest requested target, and older ChangeSpeedCO chains compare
    /// against it to end themselves.
    /// </summary>
    float SpeedGap, SpeedStep, WantedSpeed;
    /// <summary>
    /// GameStop makes ChangeSpeedCO ignore speed requests after a result. BrakeAlreadyApplied stops
    /// a second brake press from starting a parallel brake chain until ChangeSpeed clears it.
    /// </summary>
    bool GameStop, BrakeAlreadyApplied;
    Vector3 DummyV3;

    /// <summary>
    /// Runs once when the scene loads. It hides the controls and panels, skins the selected train,
    /// then sets up the level by number. A level other than 3, 8, 10 or 12 matches no case, so
    /// moveRef gets no path here and no intro camera is activated.
    /// </summary>
    void Start()
    {
        // ShowAdWhenReady waits one real-time second after initialisation, then polls every frame
        // until an ad can be shown.
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        StartCoroutine(ShowAdWhenReady());

        // The controls stay hidden until the intro ends or is skipped.
        ShowHideGUI(false);
        ShowHidePanels(false);
        StartProgress = 0;

        // Renderer.materials returns a copy of the array, so each branch edits the copy and
        // assigns it back; changing an element alone would not reach the renderer. If the saved
        // value matches no train type, no engine is activated and the carriages keep their
        // materials.
        if (PlayerPrefs.GetInt("SelectedTrain") == (int)Globals.TrainType.TrainType1)
        {
            TrainEngine1.SetActive(true);
            Material[] mats = TrainEngine1.GetComponent<Renderer>().materials;
            mats[0] = TrainMats[0];
            mats[1] = TrainMats[1];
            TrainEngine1.GetComponent<Renderer>().materials = mats;

            // Each train type gives both carriages one material from BoggyMats.
            for (int i = 0; i < 2; i++)
            {
                TrainBoggies[i].GetComponent<Renderer>().material = BoggyMats[0];
            }
        }

        else if (PlayerPrefs.GetInt("SelectedTrain") == (int)Globals.TrainType.TrainType2)
        {
            // TrainEngine2's renderer is on its first child, and only slot 0 changes. Types 2, 4
            // and 7 share this model and use TrainMats 6, 7 and 8.
            TrainEngine2.SetActive(true);
            Material[] mats = TrainEngine2.transform.GetChild(0).gameObject.GetComponent<Renderer>().materials;
            mats[0] = TrainMats[6];
            TrainEngine2.transform.GetChild(0).gameObject.GetComponent<Renderer>().materials = mats;

            for (int i = 0; i < 2; i++)
            {
                TrainBoggies[i].GetComponent<Renderer>().material = BoggyMats[1];
            }
        }

        else if (PlayerPrefs.GetInt("SelectedTrain") == (int)Globals.TrainType.TrainType3)
        {
            // Type 3 keeps the engine's own materials; only the carriages change.
            TrainEngine3.SetActive(true);

            for (int i = 0; i < 2; i++)
            {
                TrainBoggies[i].GetComponent<Renderer>().material = BoggyMats[2];
            }
        }

        else if (PlayerPrefs.GetInt("SelectedTrain") == (int)Globals.TrainType.TrainType4)
        {
            TrainEngine2.SetActive(true);
            Material[] mats = TrainEngine2.transform.GetChild(0).gameObject.GetComponent<Renderer>().materials;
            mats[0] = TrainMats[7];
            TrainEngine2.transform.GetChild(0).gameObject.GetComponent<Renderer>().materials = mats;

            for (int i = 0; i < 2; i++)
            {
                TrainBoggies[i].GetComponent<Renderer>().material = BoggyMats[3];
            }
        }

        else if (PlayerPrefs.GetInt("SelectedTrain") == (int)Globals.TrainType.TrainType5)
        {
            TrainEngine1.SetActive(true);
            Material[] mats = TrainEngine1.GetComponent<Renderer>().materials;
            mats[0] = TrainMats[2];
            mats[1] = TrainMats[3];
            TrainEngine1.GetComponent<Renderer>().materials = mats;

            for (int i = 0; i < 2; i++)
            {
                TrainBoggies[i].GetComponent<Renderer>().material = BoggyMats[4];
            }
        }

        else if (PlayerPrefs.GetInt("SelectedTrain") == (int)Globals.TrainType.TrainType6)
        {
            TrainEngine1.SetActive(true);
            Material[] mats = TrainEngine1.GetComponent<Renderer>().materials;
            mats[0] = TrainMats[4];
            mats[1] = TrainMats[5];
            TrainEngine1.GetComponent<Renderer>().materials = mats;

            for (int i = 0; i < 2; i++)
            {
                TrainBoggies[i].GetComponent<Renderer>().material = BoggyMats[5];
            }
        }

        else if (PlayerPrefs.GetInt("SelectedTrain") == (int)Globals.TrainType.TrainType7)
        {
            TrainEngine2.SetActive(true);
            Material[] mats = TrainEngine2.transform.GetChild(0).gameObject.GetComponent<Renderer>().materials;
            mats[0] = TrainMats[8];
            TrainEngine2.transform.GetChild(0).gameObject.GetComponent<Renderer>().materials = mats;

            for (int i = 0; i < 2; i++)
            {
                TrainBoggies[i].GetComponent<Renderer>().material = BoggyMats[6];
            }
        }

        // Each case sets moveRef's route, activates the level's extra trains, and hides other
        // levels' turn boards, stop boards, obstacles and signals. It then starts the green signal
        // blink and the first intro camera and sets how many stations must be served. Audience
        // groups are hidden too, except that levels 3 and 8 leave each other's audience active.
        switch (GameController.LEVEL)
        {
            case 3:
                {
                    // Level 3 has no other trains and one station.
                    moveRef.pathContainer = pathContainer1;

                    for (int i = 0; i < SignBoardTurnsLevel_8.Length; i++)
                    {
                        SignBoardTurnsLevel_8[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardStopLevel_8.Length; i++)
                    {
                        SignBoardStopLevel_8[i].SetActive(false);
                    }

                    for (int i = 0; i < ObstaclesLevel_8.Length; i++)
                    {
                        ObstaclesLevel_8[i].SetActive(false);
                    }

                    for (int i = 0; i < SignalsLevel_8.Length; i++)
                    {
                        SignalsLevel_8[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardTurnsLevel_10.Length; i++)
                    {
                        SignBoardTurnsLevel_10[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardStopLevel_10.Length; i++)
                    {
                        SignBoardStopLevel_10[i].SetActive(false);
                    }

                    for (int i = 0; i < ObstaclesLevel_10.Length; i++)
                    {
                        ObstaclesLevel_10[i].SetActive(false);
                    }

                    for (int i = 0; i < SignalsLevel_10.Length; i++)
                    {
                        SignalsLevel_10[i].SetActive(false);
                    }

                    for (int i = 0; i < Audience_Lvl10.Length; i++)
                    {
                        Audience_Lvl10[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardTurnsLevel_12.Length; i++)
                    {
                        SignBoardTurnsLevel_12[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardStopLevel_12.Length; i++)
                    {
                        SignBoardStopLevel_12[i].SetActive(false);
                    }

                    for (int i = 0; i < ObstaclesLevel_12.Length; i++)
                    {
                        ObstaclesLevel_12[i].SetActive(false);
                    }

                    for (int i = 0; i < SignalsLevel_12.Length; i++)
                    {
                        SignalsLevel_12[i].SetActive(false);
                    }

                    for (int i = 0; i < Audience_Lvl12.Length; i++)
                    {
                        Audience_Lvl12[i].SetActive(false);
                    }

                    TrainStopDummy[1].SetActive(false);

                    // Light 2 is the green slot, blinking every half second. SignalLightBool
                    // starts true, so the first tick, after 0.5 s, lights it.
                    StartCoroutine(SignalBlink(3, 2, 0.5f));
                    StartCamera1.SetActive(true);
                    StationsLeft = 1;
                    break;
                }

            // Level 8 activates Train2 on its own route. Train2 stays still until Event2 on
            // Level3h gives it speed.
            case 8:
                {
                    moveRef.pathContainer = pathContainer2;
                    Train2.SetActive(true);
                    moveRef2.pathContainer = pathContainerTrain2;

                    for (int i = 0; i < SignBoardTurnsLevel_3.Length; i++)
                    {
                        SignBoardTurnsLevel_3[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardStopLevel_3.Length; i++)
                    {
                        SignBoardStopLevel_3[i].SetActive(false);
                    }

                    for (int i = 0; i < ObstaclesLevel_3.Length; i++)
                    {
                        ObstaclesLevel_3[i].SetActive(false);
                    }

                    for (int i = 0; i < SignalsLevel_3.Length; i++)
                    {
                        SignalsLevel_3[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardTurnsLevel_10.Length; i++)
                    {
                        SignBoardTurnsLevel_10[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardStopLevel_10.Length; i++)
                    {
                        SignBoardStopLevel_10[i].SetActive(false);
                    }

                    for (int i = 0; i < ObstaclesLevel_10.Length; i++)
                    {
                        ObstaclesLevel_10[i].SetActive(false);
                    }

                    for (int i = 0; i < SignalsLevel_10.Length; i++)
                    {
                        SignalsLevel_10[i].SetActive(false);
                    }

                    for (int i = 0; i < Audience_Lvl10.Length; i++)
                    {
                        Audience_Lvl10[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardTurnsLevel_12.Length; i++)
                    {
                        SignBoardTurnsLevel_12[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardStopLevel_12.Length; i++)
                    {
                        SignBoardStopLevel_12[i].SetActive(false);
                    }

                    for (int i = 0; i < ObstaclesLevel_12.Length; i++)
                    {
                        ObstaclesLevel_12[i].SetActive(false);
                    }

                    for (int i = 0; i < SignalsLevel_12.Length; i++)
                    {
                        SignalsLevel_12[i].SetActive(false);
                    }

                    for (int i = 0; i < Audience_Lvl12.Length; i++)
                    {
                        Audience_Lvl12[i].SetActive(false);
                    }

                    TrainStopDummy[1].SetActive(false);

                    StartCoroutine(SignalBlink(8, 2, 0.5f));
                    StartCamera1.SetActive(true);
                    // Two stations: the first stop shows the more-stations panel and the second
                    // one passes the level.
                    StationsLeft = 2;
                    break;
                }

            // Level 10 uses pathContainer4, Train5 and the _12 intro cameras, and disables no
            // TrainStopDummy.
            case 10:
                {
                    moveRef.pathContainer = pathContainer4;
                    Train5.SetActive(true);
                    moveRef5.pathContainer = pathContainerTrain5;

                    for (int i = 0; i < SignBoardTurnsLevel_3.Length; i++)
                    {
                        SignBoardTurnsLevel_3[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardStopLevel_3.Length; i++)
                    {
                        SignBoardStopLevel_3[i].SetActive(false);
                    }

                    for (int i = 0; i < ObstaclesLevel_3.Length; i++)
                    {
                        ObstaclesLevel_3[i].SetActive(false);
                    }

                    for (int i = 0; i < SignalsLevel_3.Length; i++)
                    {
                        SignalsLevel_3[i].SetActive(false);
                    }

                    for (int i = 0; i < Audience_Lvl3.Length; i++)
                    {
                        Audience_Lvl3[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardTurnsLevel_8.Length; i++)
                    {
                        SignBoardTurnsLevel_8[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardStopLevel_8.Length; i++)
                    {
                        SignBoardStopLevel_8[i].SetActive(false);
                    }

                    for (int i = 0; i < ObstaclesLevel_8.Length; i++)
                    {
                        ObstaclesLevel_8[i].SetActive(false);
                    }

                    for (int i = 0; i < SignalsLevel_8.Length; i++)
                    {
                        SignalsLevel_8[i].SetActive(false);
                    }

                    for (int i = 0; i < Audience_Lvl8.Length; i++)
                    {
                        Audience_Lvl8[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardTurnsLevel_12.Length; i++)
                    {
                        SignBoardTurnsLevel_12[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardStopLevel_12.Length; i++)
                    {
                        SignBoardStopLevel_12[i].SetActive(false);
                    }

                    for (int i = 0; i < ObstaclesLevel_12.Length; i++)
                    {
                        ObstaclesLevel_12[i].SetActive(false);
                    }

                    for (int i = 0; i < SignalsLevel_12.Length; i++)
                    {
                        SignalsLevel_12[i].SetActive(false);
                    }

                    for (int i = 0; i < Audience_Lvl12.Length; i++)
                    {
                        Audience_Lvl12[i].SetActive(false);
                    }

                    StartCoroutine(SignalBlink(10, 2, 0.5f));
                    StartCamera1_12.SetActive(true);
                    StationsLeft = 2;
                    break;
                }

            // Level 12 activates Train3 and Train4, uses pathContainer3 and the _10 intro cameras,
            // and disables only TrainStopDummy[0].
            case 12:
                {
                    moveRef.pathContainer = pathContainer3;
                    Train3.SetActive(true);
                    Train4.SetActive(true);
                    moveRef3.pathContainer = pathContainerTrain3;
                    moveRef4.pathContainer = pathContainerTrain4;

                    for (int i = 0; i < SignBoardTurnsLevel_3.Length; i++)
                    {
                        SignBoardTurnsLevel_3[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardStopLevel_3.Length; i++)
                    {
                        SignBoardStopLevel_3[i].SetActive(false);
                    }

                    for (int i = 0; i < ObstaclesLevel_3.Length; i++)
                    {
                        ObstaclesLevel_3[i].SetActive(false);
                    }

                    for (int i = 0; i < SignalsLevel_3.Length; i++)
                    {
                        SignalsLevel_3[i].SetActive(false);
                    }

                    for (int i = 0; i < Audience_Lvl3.Length; i++)
                    {
                        Audience_Lvl3[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardTurnsLevel_8.Length; i++)
                    {
                        SignBoardTurnsLevel_8[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardStopLevel_8.Length; i++)
                    {
                        SignBoardStopLevel_8[i].SetActive(false);
                    }

                    for (int i = 0; i < ObstaclesLevel_8.Length; i++)
                    {
                        ObstaclesLevel_8[i].SetActive(false);
                    }

                    for (int i = 0; i < SignalsLevel_8.Length; i++)
                    {
                        SignalsLevel_8[i].SetActive(false);
                    }

                    for (int i = 0; i < Audience_Lvl8.Length; i++)
                    {
                        Audience_Lvl8[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardTurnsLevel_10.Length; i++)
                    {
                        SignBoardTurnsLevel_10[i].SetActive(false);
                    }

                    for (int i = 0; i < SignBoardStopLevel_10.Length; i++)
                    {
                        SignBoardStopLevel_10[i].SetActive(false);
                    }

                    for (int i = 0; i < ObstaclesLevel_10.Length; i++)
                    {
                        ObstaclesLevel_10[i].SetActive(false);
                    }

                    for (int i = 0; i < SignalsLevel_10.Length; i++)
                    {
                        SignalsLevel_10[i].SetActive(false);
                    }

                    for (int i = 0; i < Audience_Lvl10.Length; i++)
                    {
                        Audience_Lvl10[i].SetActive(false);
                    }

                    TrainStopDummy[0].SetActive(false);

                    StartCoroutine(SignalBlink(12, 2, 0.5f));
                    StartCamera1_10.SetActive(true);
                    StationsLeft = 1;
                    break;
                }
        }
    }

    /// <summary>
    /// Every frame copies moveRef.speed into the static GameController.moveRefSpeed. While a stop
    /// is pending it waits for speed to drop below 0.15, then passes the level if no stations
    /// remain or shows the more-stations panel otherwise.
    /// </summary>
    void Update()
    {
        GameController.moveRefSpeed = moveRef.speed;

        if (TrainStop)
        {
            if (moveRef.speed < 0.15f)
            {
                // The stop event has already decremented StationsLeft, so 0 here means this was
                // the last station. Example in level 8: StationsLeft starts at 2, the first stop
                // leaves 1 and shows more stations, and the second leaves 0 and passes.
                if (StationsLeft < 1)
                {
                    LevelPassFailFunc("pass");
                }

                else if (StationsLeft > 0)
                {
                    LevelPassFailFunc("moreStationsRemaining");
                }

                // Clearing the flag makes each stop produce one result. It also means a later
                // event on this path sees no pending stop and does not fail it.
                TrainStop = false;
                BlinkOff();
            }
        }
    }

    /// <summary>
    /// Handles only the first crash. A collider tagged Obstacle or 2ndTrains stops the train, shows
    /// the explosion effects and sound, and fails the level. Any other tag leaves CollisionDone
    /// false, so a later crash still counts.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (!CollisionDone)
        {
            if (col.gameObject.tag == "Obstacle")
            {
                // Sets the time scale back to 1 before the failure sequence, whose ShowPanelCO
                // delay uses scaled time.
                Time.timeScale = 1;
                GameStop = true;
                moveRef.ChangeSpeed(0);
                Txt_Speed.text = Math.Round(moveRef.speed * 8, 1).ToString() + " Km/h";
                ExplosionPSGO0.SetActive(true);
                ExplosionPSGO1.SetActive(true);
                ExplosionPSGO2.SetActive(true);
                ExplosionGO.GetComponent<AudioSource>().Play();
                LevelPassFailFunc("fail");
            }

            // A train collision also stops and silences all four other trains, whichever of them
            // this level uses.
            if (col.gameObject.tag == "2ndTrains")
            {
                Time.timeScale = 1;
                GameStop = true;
                moveRef.ChangeSpeed(0);
                Txt_Speed.text = Math.Round(moveRef.speed * 8, 1).ToString() + " Km/h";
                moveRef2.ChangeSpeed(0);
                moveRef3.ChangeSpeed(0);
                moveRef4.ChangeSpeed(0);
                moveRef5.ChangeSpeed(0);
                Train2.GetComponent<AudioSource>().Stop();
                Train3.GetComponent<AudioSource>().Stop();
                Train4.GetComponent<AudioSource>().Stop();
                Train5.GetComponent<AudioSource>().Stop();
                ExplosionPSGO0.SetActive(true);
                ExplosionPSGO1.SetActive(true);
                ExplosionPSGO2.SetActive(true);
                ExplosionGO.GetComponent<AudioSource>().Play();
                LevelPassFailFunc("fail");
            }

            // Assigned after both checks so that a collision with any other tag keeps the handler
            // armed.
            CollisionDone = col.gameObject.tag == "Obstacle" || col.gameObject.tag == "2ndTrains";
        }
    }

    /// <summary>
    /// Brake button. It starts one brake ramp; later presses only replay the sound and refresh the
    /// readout until ChangeSpeed clears BrakeAlreadyApplied.
    /// </summary>
    public void Btn_Break_Pressed()
    {
        // BrakePressedCO keeps braking only while this slider reads 0, so moving the slider again
        // ends the brake ramp.
        Slider.GetComponent<Slider>().value = 0;

        if (!BrakeAlreadyApplied)
        {
            BrakeAlreadyApplied = true;
            StartCoroutine(BrakePressedCO());
        }

        Txt_Speed.text = Math.Round(moveRef.speed * 8, 1).ToString() + " Km/h";
        BrakeGO.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// The horn always sounds, but it pays 250 XP only while a horn window is open. Paying closes
    /// the window, so a second press in the same window earns nothing. BlinkOff() also hides the
    /// bell and brake prompts and clears the brake blink flag.
    /// </summary>
    public void Btn_Horn_Pressed()
    {
        HornGO.GetComponent<AudioSource>().Play();

        if (HornForMoneyDone)
        {
            HornForMoneyDone = false;
            BlinkOff();
            GameController.XP += 250;
            XPGainTransition(250);
            BlinkOff("Horn");
            Txt_XP.text = GameController.XP.ToString();
        }
    }

    /// <summary>
    /// Same pattern as the horn, paying 500 XP. Earning both rewards in a run gives 750 XP, which a
    /// pass turns into coins along with the 250 base.
    /// </summary>
    public void Btn_Bell_Pressed()
    {
        BellGO.GetComponent<AudioSource>().Play();

        if (BellForMoneyDone)
        {
            BellForMoneyDone = false;
            BlinkOff();
            GameController.XP += 500;
            XPGainTransition(500);
            BlinkOff("Bell");
            Txt_XP.text = GameController.XP.ToString();
        }
    }

    /// <summary>
    /// Entry point for speed requests. It rounds the target to one decimal, stores it as the latest
    /// target, releases the brake latch and starts a ramp. Example: a request of 7.46 becomes a
    /// target of 7.5.
    /// </summary>
    public void ChangeSpeed(float Speed)
    {
        WantedSpeed = (float)Math.Round(Speed, 1);
        BrakeAlreadyApplied = false;
        StartCoroutine(ChangeSpeedCO(WantedSpeed));
    }

    /// <summary>
    /// Moves moveRef one step toward the target every quarter second, restarting itself until it is
    /// within 0.8. The step is the absolute gap divided by 50 above 10, by 30 above 5 and by 15 up
    /// to 5, so steps shrink as the gap closes. Example: at speed 2 with target 10 the gap is 8.0,
    /// the step is round(8/30, 2) = 0.27, the new speed is round(2.27, 1) = 2.3 and the gap is 7.7,
    /// so it repeats.
    /// </summary>
    IEnumerator ChangeSpeedCO(float LocalWantedSpeed)
    {
        // Once a result sets GameStop, new requests do nothing and a running chain ends at its
        // next restart.
        if (!GameStop)
        {
            Txt_Speed.text = Math.Round(moveRef.speed * 8, 1).ToString() + " Km/h";

            // A newer ChangeSpeed call replaces WantedSpeed, so an older chain fails this check on
            // its next restart and ends, leaving only the newest ramp. The check runs at entry,
            // before the quarter-second wait.
            if (LocalWantedSpeed == WantedSpeed)
            {
                yield return new WaitForSeconds(0.25f);
                // Negative when slowing down. The first group of branches then uses the same
                // divisors on the absolute gap.
                SpeedGap = (float)Math.Round((LocalWantedSpeed - moveRef.speed), 1);

                if (SpeedGap < 0)
                {
                    if (SpeedGap * -1 > 10)
                    {
                        SpeedStep = (float)Math.Round((SpeedGap * -1) / 50, 2);
                    }

                    else if (SpeedGap * -1 > 5 && SpeedGap * -1 <= 10)
                    {
                        SpeedStep = (float)Math.Round((SpeedGap * -1) / 30, 2);
                    }

                    else if (SpeedGap * -1 > 0 && SpeedGap * -1 <= 5)
                    {
                        SpeedStep = (float)Math.Round((SpeedGap * -1) / 15, 2);
                    }
                }

                else if (SpeedGap > 10)
                {
                    SpeedStep = (float)Math.Round((SpeedGap) / 50, 2);
                }

                else if (SpeedGap > 5 && SpeedGap <= 10)
                {
                    SpeedStep = (float)Math.Round((SpeedGap) / 30, 2);
                }

                else if (SpeedGap > 0 && SpeedGap <= 5)
                {
                    SpeedStep = (float)Math.Round((SpeedGap) / 15, 2);
                }

                if (SpeedGap < 0)
                {
                    SpeedGap = (SpeedGap * -1);
                }

                // The direction comes from comparing the current speed with the target, and the
                // new speed is rounded to one decimal.
                if (moveRef.speed > LocalWantedSpeed)
                {
                    moveRef.ChangeSpeed((float)Math.Round(moveRef.speed - SpeedStep, 1));
                }

                else
                {
                    moveRef.ChangeSpeed((float)Math.Round(moveRef.speed + SpeedStep, 1));
                }

                SpeedGap = moveRef.speed - LocalWantedSpeed;
                
                if (SpeedGap < 0)
                {
                    SpeedGap = (SpeedGap * -1);
                }

                // The chain stops once within 0.8 of the target. Example near the end of a climb
                // to 10: at 9.1 the gap is 0.9, the step is round(0.9/15, 2) = 0.06, the speed
                // becomes 9.2, the gap is 0.8 and the chain ends at 9.2.
                if (SpeedGap > 0.8f)
                {
                    StartCoroutine(ChangeSpeedCO(LocalWantedSpeed));
                }

                else if (LocalWantedSpeed == 0)
                {
                    moveRef.ChangeSpeed(0);
                    Txt_Speed.text = Math.Round(moveRef.speed * 8, 1).ToString() + " Km/h";
                }
            }
        }
    }

    /// <summary>
    /// Slows moveRef every quarter second. The step is speed/30 above 10, /20 above 5, /8 above 2
    /// and /3 up to 2, so braking slows the train in fewer steps than ChangeSpeedCO's ramp.
    /// Example: at 12 the step is 0.4 and the speed becomes 11.6; at 1.5 the step is 0.5 and the
    /// speed becomes 1.0.
    /// </summary>
    IEnumerator BrakePressedCO()
    {
        Txt_Speed.text = Math.Round(moveRef.speed * 8, 1).ToString() + " Km/h";
        yield return new WaitForSeconds(0.25f);
        SpeedGap = (float)Math.Round(moveRef.speed, 1);

        if (SpeedGap > 10)
        {
            SpeedStep = (float)Math.Round((SpeedGap) / 30, 2);
        }

        else if (SpeedGap > 5 && SpeedGap <= 10)
        {
            SpeedStep = (float)Math.Round((SpeedGap) / 20, 2);
        }

        else if (SpeedGap > 2 && SpeedGap <= 5)
        {
            SpeedStep = (float)Math.Round((SpeedGap) / 8, 2);
        }

        else if (SpeedGap > 0 && SpeedGap <= 2.0f)
        {
            SpeedStep = (float)Math.Round((SpeedGap) / 3, 2);
        }

        if (moveRef.speed > 0)
        {
            moveRef.ChangeSpeed((float)Math.Round(moveRef.speed - SpeedStep, 1));
        }

        else
        {
            moveRef.ChangeSpeed((float)Math.Round(moveRef.speed + SpeedStep, 1));
        }

        SpeedGap = moveRef.speed;

        // Above 0.8 with the slider still at 0 the chain repeats; at or below 0.8 the speed snaps
        // to 0. If the slider has moved off 0 the chain ends without snapping.
        if (SpeedGap > 0.8f && Slider.GetComponent<Slider>().value == 0)
        {
            StartCoroutine(BrakePressedCO());
        }

        else if (SpeedGap <= 0.8f && Slider.GetComponent<Slider>().value == 0)
        {
            moveRef.ChangeSpeed(0);
            Txt_Speed.text = Math.Round(moveRef.speed * 8, 1).ToString() + " Km/h";
        }
    }

    /// <summary>
    /// Only sets moveRef.moveToPath.
    /// </summary>
    public void Event0()
    {
        moveRef.moveToPath = true;
    }

    /// <summary>
    /// First event group. It handles the junctions on Level3a and Level3d, opens the horn window on
    /// Level3e, shows the brake prompt ahead of the Level3g and Level3i stations, and sends Train4
    /// or Train5 off. It then checks the intro camera paths and advances the intro by one stage.
    /// </summary>
    public void Event1()
    {
        moveRef.moveToPath = true;

        // Each case keys on the name of moveRef's current path container, so the same event number
        // means different things on different path segments.
        switch (moveRef.pathContainer.name)
        {
            case "Level3a":
                {
                    // A Slider2 value above 1 switches onto route b; any other value stays on
                    // Level3a.
                    if (Slider2.GetComponent<Slider>().value > 1)
                    {
                        moveRef.SetPath(SWS.WaypointManager.Paths[pathNameb]);
                    }

                    break;
                }

            case "Level3d":
                {
                    if (Slider2.GetComponent<Slider>().value < 1)
                    {
                        moveRef.SetPath(SWS.WaypointManager.Paths[pathNamee]);
                    }

                    break;
                }

            case "Level3e":
                {
                    // Opens the horn reward window and starts its blinking prompt. Event2 on the
                    // same path closes the window again.
                    if (!HornForMoneyDone)
                    {
                        Debug.Log("Blow Horn Now");
                        HornForMoneyDone = true;
                        BlinkBGOn("Horn");
                    }

                    break;
                }

            case "Level3g":
                {
                    if (!TrainStop)
                    {
                        // StartProgress 4 means the intro is over, so no brake prompt appears
                        // during the intro camera flight.
                        if (StartProgress == 4)
                        {
                            BlinkBrakeBoolOnOff = true;
                            BlinkBGOn("Brake");
                        }
                    }

                    break;
                }

            case "Level3i":
                {
                    if (!TrainStop)
                    {
                        if (StartProgress == 4)
                        {
                            BlinkBrakeBoolOnOff = true;
                            BlinkBGOn("Brake");
                        }
                    }

                    break;
                }

            case "Level3j":
                {
                    // Gives Train4 speed 5 and switches the signals from the slow green blink to
                    // the quick red blink. Event6 on Train4's route switches them back.
                    if (StartProgress == 4)
                    {
                        moveRef4.ChangeSpeed(5);
                        Train4.GetComponent<AudioSource>().Play();
                        HornGO.GetComponent<AudioSource>().Play();
                        SignalLightStillBlinkBool = false;
                        StartCoroutine(ChangeSignalBlink(1));
                    }

                    break;
                }

            case "Level3o":
                {
                    if (StartProgress == 4)
                    {
                        if (!GameStop)
                        {
                            // Same for Train5, but skipped once GameStop is set. Event8 on
                            // Train5's route switches the signals back.
                            moveRef5.ChangeSpeed(5);
                            Train5.GetComponent<AudioSource>().Play();
                            HornGO.GetComponent<AudioSource>().Play();
                            SignalLightStillBlinkBool = false;
                            StartCoroutine(ChangeSignalBlink(1));
                        }
                    }

                    break;
                }
        }

        // The four intro checks run from stage 4 down to stage 1, so one call raises StartProgress
        // by at most one: a stage advanced further down is not checked again until the next call.
        // Each stage activates the next camera of the level's set and deactivates the current one.
        // Every check reads the unsuffixed movers' container names.
        switch (moveRefStartCamera4.pathContainer.name)
        {
            case "StartCamera4":
                {
                    if (GameController.LEVEL == 3)
                    {
                        // The last stage hands over to the main camera and hides the skip button.
                        if (StartProgress == 3)
                        {
                            StartProgress++;
                            CameraMain.SetActive(true);
                            StartCamera4.SetActive(false);
                            TrainStop = false;
                            Btn_SkipInitialCameraMovementGO.SetActive(false);
                        }
                    }

                    if (GameController.LEVEL == 8)
                    {
                        if (StartProgress == 3)
                        {
                            StartProgress++;
                            CameraMain.SetActive(true);
                            StartCamera4.SetActive(false);
                            TrainStop = false;
                            Btn_SkipInitialCameraMovementGO.SetActive(false);
                        }
                    }

                    if (GameController.LEVEL == 10)
                    {
                        if (StartProgress == 3)
                        {
                            StartProgress++;
                            CameraMain.SetActive(true);
                            StartCamera4_12.SetActive(false);
                            TrainStop = false;
                            Btn_SkipInitialCameraMovementGO.SetActive(false);
                        }
                    }

                    if (GameController.LEVEL == 12)
                    {
                        if (StartProgress == 3)
                        {
                            StartProgress++;
                            CameraMain.SetActive(true);
                            StartCamera4_10.SetActive(false);
                            TrainStop = false;
                            Btn_SkipInitialCameraMovementGO.SetActive(false);
                        }
                    }

                    // Runs on every call once the intro is done and shows the controls again.
                    // CountDownTimerBool stops the timer from starting twice.
                    if (StartProgress == 4)
                    {
                        ShowHideGUI(true);

                        if (!CountDownTimerBool)
                        {
                            StartCoroutine(CountDownTimerCO());
                        }
                    }

                    break;
                }
        }

        // Stage 2 to 3: the third camera hands over to the fourth.
        switch (moveRefStartCamera3.pathContainer.name)
        {
            case "StartCamera3":
                {
                    if (GameController.LEVEL == 3)
                    {
                        if (StartProgress == 2)
                        {
                            StartProgress++;
                            StartCamera4.SetActive(true);
                            StartCamera3.SetActive(false);
                        }
                    }

                    if (GameController.LEVEL == 8)
                    {
                        if (StartProgress == 2)
                        {
                            StartProgress++;
                            StartCamera4.SetActive(true);
                            StartCamera3.SetActive(false);
                        }
                    }

                    if (GameController.LEVEL == 10)
                    {
                        if (StartProgress == 2)
                        {
                            StartProgress++;
                            StartCamera4_12.SetActive(true);
                            StartCamera3_12.SetActive(false);
                        }
                    }

                    if (GameController.LEVEL == 12)
                    {
                        if (StartProgress == 2)
                        {
                            StartProgress++;
                            StartCamera4_10.SetActive(true);
                            StartCamera3_10.SetActive(false);
                        }
                    }

                    break;
                }
        }

        switch (moveRefStartCamera2.pathContainer.name)
        {
            case "StartCamera2":
                {
                    if (GameController.LEVEL == 3)
                    {
                        if (StartProgress == 1)
                        {
                            StartProgress++;
                            StartCamera3.SetActive(true);
                            StartCamera2.SetActive(false);
                        }
                    }

                    if (GameController.LEVEL == 8)
                    {
                        if (StartProgress == 1)
                        {
                            StartProgress++;
                            StartCamera3.SetActive(true);
                            StartCamera2.SetActive(false);
                        }
                    }

                    if (GameController.LEVEL == 10)
                    {
                        if (StartProgress == 1)
                        {
                            StartProgress++;
                            StartCamera3_12.SetActive(true);
                            StartCamera2_12.SetActive(false);
                        }
                    }

                    if (GameController.LEVEL == 12)
                    {
                        if (StartProgress == 1)
                        {
                            StartProgress++;
                            StartCamera3_10.SetActive(true);
                            StartCamera2_10.SetActive(false);
                        }
                    }

                    break;
                }
        }

        // Stage 0 to 1: the first camera, activated in Start, hands over to the second.
        switch (moveRefStartCamera1.pathContainer.name)
        {
            case "StartCamera1":
                {
                    if (GameController.LEVEL == 3)
                    {
                        if (StartProgress == 0)
                        {
                            StartProgress++;
                            StartCamera2.SetActive(true);
                            StartCamera1.SetActive(false);
                        }
                    }

                    if (GameController.LEVEL == 8)
                    {
                        if (StartProgress == 0)
                        {
                            StartProgress++;
                            StartCamera2.SetActive(true);
                            StartCamera1.SetActive(false);
                        }
                    }

                    if (GameController.LEVEL == 10)
                    {
                        if (StartProgress == 0)
                        {
                            StartProgress++;
                            StartCamera2_12.SetActive(true);
                            StartCamera1_12.SetActive(false);
                        }
                    }

                    if (GameController.LEVEL == 12)
                    {
                        if (StartProgress == 0)
                        {
                            StartProgress++;
                            StartCamera2_10.SetActive(true);
                            StartCamera1_10.SetActive(false);
                        }
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Second event group. Level3g and Level3i become pending stops and the Level3c brake prompt
    /// appears. Slider2 switches routes on Level3j, Level3e and Level3p. The Level3e horn window
    /// closes, a horn window opens on Level3o and a bell window on Level3q. Train3 or Train2 is
    /// sent off.
    /// </summary>
    public void Event2()
    {
        moveRef.moveToPath = true;

        switch (moveRef.pathContainer.name)
        {
            case "Level3c":
                {
                    // Level3c's station is marked by Event3 and failed by Event4, one event later
                    // than Level3g and Level3i.
                    if (!TrainStop)
                    {
                        if (StartProgress == 4)
                        {
                            BlinkBrakeBoolOnOff = true;
                            BlinkBGOn("Brake");
                        }
                    }

                    break;
                }

            case "Level3g":
                {
                    // Marks the station: StationsLeft goes down and TrainStop is set, so Update
                    // judges the stop once speed falls below 0.15. If Update has not resolved the
                    // stop when Event3 fires on this path, the level fails with fail1.
                    if (!TrainStop)
                    {
                        if (StartProgress == 4)
                        {
                            Debug.Log("Stop Train Now");
                            StationsLeft--;
                            TrainStop = true;
                        }
                    }

                    break;
                }

            case "Level3i":
                {
                    if (!TrainStop)
                    {
                        if (StartProgress == 4)
                        {
                            Debug.Log("Stop Train Now");
                            StationsLeft--;
                            TrainStop = true;
                        }
                    }

                    break;
                }

            case "Level3j":
                {
                    if (Slider2.GetComponent<Slider>().value < 1)
                    {
                        moveRef.SetPath(SWS.WaypointManager.Paths[pathNamek]);
                    }

                    break;
                }

            case "Level3e":
                {
                    if (Slider2.GetComponent<Slider>().value > 1)
                    {
                        moveRef.SetPath(SWS.WaypointManager.Paths[pathNamef]);
                    }

                    // Closes the horn window that Event1 opened on this path; a press after this
                    // pays nothing.
                    if (HornForMoneyDone)
                    {
                        HornForMoneyDone = false;
                        BlinkOff();
                    }

                    break;
                }

            case "Level3k":
                {
                    // Train3 leaves faster, at 7.5. Event7 on its route switches the signals back.
                    moveRef3.ChangeSpeed(7.5f);
                    Train3.GetComponent<AudioSource>().Play();
                    HornGO.GetComponent<AudioSource>().Play();
                    SignalLightStillBlinkBool = false;
                    StartCoroutine(ChangeSignalBlink(1));

                    break;
                }

            case "Level3h":
                {
                    // Sends Train2 only while its mover is on Level3Train2, the route Start
                    // assigns in level 8.
                    switch (moveRef2.pathContainer.name)
                    {
                        case "Level3Train2":
                            {
                                moveRef2.ChangeSpeed(5);
                                Train2.GetComponent<AudioSource>().Play();
                                HornGO.GetComponent<AudioSource>().Play();
                                SignalLightStillBlinkBool = false;
                                StartCoroutine(ChangeSignalBlink(1));
                                break;
                            }
                    }

                    break;
                }

            case "Level3p":
                {
                    if (Slider2.GetComponent<Slider>().value < 1)
                    {
                        moveRef.SetPath(SWS.WaypointManager.Paths[pathNameq]);
                    }

                    break;
                }

            case "Level3q":
                {
                    if (!BellForMoneyDone)
                    {
                        Debug.Log("Ring Bell Now");
                        BellForMoneyDone = true;
                        BlinkBGOn("Bell");
                    }

                    break;
                }

            case "Level3o":
                {
                    if (!HornForMoneyDone)
                    {
                        Debug.Log("Blow Horn Now");
                        HornForMoneyDone = true;
                        BlinkBGOn("Horn");
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Third event group. It opens horn windows on Level3b and Level3k and a bell window on
    /// Level3h, and makes Level3c a pending stop. It fails missed stops on Level3g and Level3i,
    /// switches routes on Level3f, Level3m and Level3o, and closes the Level3o horn and Level3q
    /// bell windows.
    /// </summary>
    public void Event3()
    {
        moveRef.moveToPath = true;

        switch (moveRef.pathContainer.name)
        {
            case "Level3b":
                {
                    if (!HornForMoneyDone)
                    {
                        Debug.Log("Blow Horn Now");
                        HornForMoneyDone = true;
                        BlinkBGOn("Horn");
                    }

                    break;
                }

            case "Level3c":
                {
                    if (!TrainStop)
                    {
                        if (StartProgress == 4)
                        {
                            Debug.Log("Stop Train Now");
                            StationsLeft--;
                            TrainStop = true;
                        }
                    }

                    break;
                }

            case "Level3f":
                {
                    if (Slider2.GetComponent<Slider>().value < 1)
                    {
                        moveRef.SetPath(SWS.WaypointManager.Paths[pathNameg]);
                    }

                    break;
                }

            case "Level3g":
                {
                    // TrainStop still true here means Update never saw the speed drop below 0.15
                    // before this point, so the level fails.
                    if (TrainStop)
                    {
                        TrainStop = false;
                        LevelPassFailFunc("fail1");
                    }

                    break;
                }

            case "Level3h":
                {
                    if (!BellForMoneyDone)
                    {
                        Debug.Log("Ring Bell Now");
                        BellForMoneyDone = true;
                        BlinkBGOn("Bell");
                    }

                    break;
                }

            case "Level3i":
                {
                    if (TrainStop)
                    {
                        TrainStop = false;
                        LevelPassFailFunc("fail1");
                    }

                    break;
                }

            case "Level3k":
                {
                    if (!HornForMoneyDone)
                    {
                        Debug.Log("Blow Horn Now");
                        HornForMoneyDone = true;
                        BlinkBGOn("Horn");
                    }

                    break;
                }

            case "Level3m":
                {
                    if (Slider2.GetComponent<Slider>().value > 1)
                    {
                        moveRef.SetPath(SWS.WaypointManager.Paths[pathNamen]);
                    }

                    break;
                }

            case "Level3o":
                {
                    if (Slider2.GetComponent<Slider>().value > 1)
                    {
                        moveRef.SetPath(SWS.WaypointManager.Paths[pathNamep]);
                    }

                    if (HornForMoneyDone)
                    {
                        HornForMoneyDone = false;
                        BlinkOff();
                    }

                    break;
                }

            case "Level3q":
                {
                    if (BellForMoneyDone)
                    {
                        BellForMoneyDone = false;
                        BlinkOff();
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Fourth event group. It fails a missed stop on Level3c, switches routes on Level3g, Level3h
    /// and Level3k, opens the bell window on Level3n, and closes the Level3h bell window and the
    /// Level3k and Level3b horn windows.
    /// </summary>
    public void Event4()
    {
        moveRef.moveToPath = true;

        switch (moveRef.pathContainer.name)
        {
            case "Level3c":
                {
                    if (TrainStop)
                    {
                        TrainStop = false;
                        LevelPassFailFunc("fail1");
                    }

                    break;
                }

            case "Level3g":
                {
                    if (Slider2.GetComponent<Slider>().value > 1)
                    {
                        moveRef.SetPath(SWS.WaypointManager.Paths[pathNameh]);
                    }

                    break;
                }

            case "Level3h":
                {
                    if (Slider2.GetComponent<Slider>().value < 1)
                    {
                        moveRef.SetPath(SWS.WaypointManager.Paths[pathNamei]);
                    }

                    if (BellForMoneyDone)
                    {
                        BellForMoneyDone = false;
                        BlinkOff();
                    }

                    break;
                }

            case "Level3n":
                {
                    if (!BellForMoneyDone)
                    {
                        Debug.Log("Ring Bell Now");
                        BellForMoneyDone = true;
                        BlinkBGOn("Bell");
                    }

                    break;
                }

            // Level3k is a three-way junction: below 1 takes route l, above 1 takes route m, and
            // exactly 1 stays on the current path.
            case "Level3k":
                {
                    if (Slider2.GetComponent<Slider>().value < 1)
                    {
                        moveRef.SetPath(SWS.WaypointManager.Paths[pathNamel]);
                    }

                    if (Slider2.GetComponent<Slider>().value > 1)
                    {
                        moveRef.SetPath(SWS.WaypointManager.Paths[pathNamem]);
                    }

                    if (HornForMoneyDone)
                    {
                        HornForMoneyDone = false;
                        BlinkOff();
                    }

                    break;
                }

            case "Level3b":
                {
                    if (HornForMoneyDone)
                    {
                        HornForMoneyDone = false;
                        BlinkOff();
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Fifth event group. It switches Level3b to route c, closes the Level3n bell window and shows
    /// the brake prompt before the Level3q station. It also restores the green blink when Train2
    /// reaches this event.
    /// </summary>
    public void Event5()
    {
        moveRef.moveToPath = true;

        switch (moveRef.pathContainer.name)
        {
            case "Level3b":
                {
                    if (Slider2.GetComponent<Slider>().value > 1)
                    {
                        moveRef.SetPath(SWS.WaypointManager.Paths[pathNamec]);
                    }

                    break;
                }

            case "Level3n":
                {
                    if (BellForMoneyDone)
                    {
                        BellForMoneyDone = false;
                        BlinkOff();
                    }

                    break;
                }

            case "Level3q":
                {
                    if (!TrainStop)
                    {
                        if (StartProgress == 4)
                        {
                            BlinkBrakeBoolOnOff = true;
                            BlinkBGOn("Brake");
                        }
                    }

                    break;
                }
        }

        // Runs whatever the player's path is: Train2 reaching this event on its own route stops
        // its sound and returns the signals to the slow green blink.
        switch (moveRef2.pathContainer.name)
        {
            case "Level3Train2":
                {
                    SignalLightStillBlinkBool = false;
                    Train2.GetComponent<AudioSource>().Stop();
                    StartCoroutine(ChangeSignalBlink(2));

                    break;
                }
        }
    }

    /// <summary>
    /// Makes Level3q a pending stop, and restores the green blink when Train4 reaches this event on
    /// its route.
    /// </summary>
    public void Event6()
    {
        moveRef.moveToPath = true;

        switch (moveRef.pathContainer.name)
        {
            case "Level3q":
                {
                    if (!TrainStop)
                    {
                        if (StartProgress == 4)
                        {
                            Debug.Log("Stop Train Now");
                            StationsLeft--;
                            TrainStop = true;
                        }
                    }

                    break;
                }
        }

        switch (moveRef4.pathContainer.name)
        {
            case "Level3Train4":
                {
                    SignalLightStillBlinkBool = false;
                    Train4.GetComponent<AudioSource>().Stop();
                    StartCoroutine(ChangeSignalBlink(2));

                    break;
                }
        }
    }

    /// <summary>
    /// Fails a stop missed on Level3q, and restores the green blink when Train3 reaches this event
    /// on its route.
    /// </summary>
    public void Event7()
    {
        moveRef.moveToPath = true;

        switch (moveRef.pathContainer.name)
        {
            case "Level3q":
                {
                    if (TrainStop)
                    {
                        TrainStop = false;
                        LevelPassFailFunc("fail1");
                    }

                    break;
                }
        }

        switch (moveRef3.pathContainer.name)
        {
            case "Level3Train3":
                {
                    SignalLightStillBlinkBool = false;
                    Train3.GetComponent<AudioSource>().Stop();
                    StartCoroutine(ChangeSignalBlink(2));

                    break;
                }
        }
    }

    /// <summary>
    /// Shows the brake prompt before the Level3n station and switches Level3q to route n when
    /// Slider2 is above 1.
    /// </summary>
    public void Event8()
    {
        moveRef.moveToPath = true;

        switch (moveRef.pathContainer.name)
        {
            case "Level3n":
                {
                    if (!TrainStop)
                    {
                        if (StartProgress == 4)
                        {
                            BlinkBrakeBoolOnOff = true;
                            BlinkBGOn("Brake");
                        }
                    }

                    break;
                }

            case "Level3q":
                {
                    if (Slider2.GetComponent<Slider>().value > 1)
                    {
                        moveRef.SetPath(SWS.WaypointManager.Paths[pathNamen]);
                    }

                    break;
                }
        }

        // Train5 reaching this event stops its sound and returns the signals to green.
        switch (moveRef5.pathContainer.name)
        {
            case "Level3Train5":
                {
                    SignalLightStillBlinkBool = false;
                    Train5.GetComponent<AudioSource>().Stop();
                    StartCoroutine(ChangeSignalBlink(2));

                    break;
                }
        }
    }

    /// <summary>
    /// Makes Level3n a pending stop.
    /// </summary>
    public void Event9()
    {
        moveRef.moveToPath = true;

        switch (moveRef.pathContainer.name)
        {
            case "Level3n":
                {
                    if (!TrainStop)
                    {
                        if (StartProgress == 4)
                        {
                            Debug.Log("Stop Train Now");
                            StationsLeft--;
                            TrainStop = true;
                        }
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Fails a stop missed on Level3n.
    /// </summary>
    public void Event10()
    {
        moveRef.moveToPath = true;

        switch (moveRef.pathContainer.name)
        {
            case "Level3n":
                {
                    if (TrainStop)
                    {
                        TrainStop = false;
                        LevelPassFailFunc("fail1");
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// After the given delay, flips every signal of the given level between lit and off. While
    /// SignalLightStillBlinkBool is true it then restarts itself, every 0.25 s for light 1 and
    /// every 0.5 s for light 2. Light 1 is slot 1 with SignalMatRed; light 2 is slot 2 with
    /// SignalMatGreen; the other slot keeps its material. A level other than 3, 8, 10 or 12 changes
    /// no signal but still reschedules.
    /// </summary>
    IEnumerator SignalBlink(int level, int light, float time)
    {
        yield return new WaitForSeconds(time);

        if (level == 3)
        {
            if (!SignalLightBool)
            {
                SignalLightBool = true;

                for (int i = 0; i < SignalsLevel_3.Length; i++)
                {
                    // This array is a copy and must be assigned back before the signal changes.
                    Material[] mats = SignalsLevel_3[i].GetComponent<Renderer>().materials;

                    if (light == 1)
                    {
                        mats[1] = SignalMatOff;
                    }

                    if (light == 2)
                    {
                        mats[2] = SignalMatOff;
                    }

                    SignalsLevel_3[i].GetComponent<Renderer>().materials = mats;
                }
            }

            else
            {
                SignalLightBool = false;

                for (int i = 0; i < SignalsLevel_3.Length; i++)
                {
                    Material[] mats = SignalsLevel_3[i].GetComponent<Renderer>().materials;

                    if (light == 1)
                    {
                        mats[1] = SignalMatRed;
                    }

                    if (light == 2)
                    {
                        mats[2] = SignalMatGreen;
                    }

                    SignalsLevel_3[i].GetComponent<Renderer>().materials = mats;
                }
            }
        }

        if (level == 8)
        {
            if (!SignalLightBool)
            {
                SignalLightBool = true;

                for (int i = 0; i < SignalsLevel_8.Length; i++)
                {
                    Material[] mats = SignalsLevel_8[i].GetComponent<Renderer>().materials;

                    if (light == 1)
                    {
                        mats[1] = SignalMatOff;
                    }

                    if (light == 2)
                    {
                        mats[2] = SignalMatOff;
                    }

                    SignalsLevel_8[i].GetComponent<Renderer>().materials = mats;
                }
            }

            else
            {
                SignalLightBool = false;

                for (int i = 0; i < SignalsLevel_8.Length; i++)
                {
                    Material[] mats = SignalsLevel_8[i].GetComponent<Renderer>().materials;

                    if (light == 1)
                    {
                        mats[1] = SignalMatRed;
                    }

                    if (light == 2)
                    {
                        mats[2] = SignalMatGreen;
                    }

                    SignalsLevel_8[i].GetComponent<Renderer>().materials = mats;
                }
            }
        }

        if (level == 10)
        {
            if (!SignalLightBool)
            {
                SignalLightBool = true;

                for (int i = 0; i < SignalsLevel_10.Length; i++)
                {
                    Material[] mats = SignalsLevel_10[i].GetComponent<Renderer>().materials;

                    if (light == 1)
                    {
                        mats[1] = SignalMatOff;
                    }

                    if (light == 2)
                    {
                        mats[2] = SignalMatOff;
                    }

                    SignalsLevel_10[i].GetComponent<Renderer>().materials = mats;
                }
            }

            else
            {
                SignalLightBool = false;

                for (int i = 0; i < SignalsLevel_10.Length; i++)
                {
                    Material[] mats = SignalsLevel_10[i].GetComponent<Renderer>().materials;

                    if (light == 1)
                    {
                        mats[1] = SignalMatRed;
                    }

                    if (light == 2)
                    {
                        mats[2] = SignalMatGreen;
                    }

                    SignalsLevel_10[i].GetComponent<Renderer>().materials = mats;
                }
            }
        }

        if (level == 12)
        {
            if (!SignalLightBool)
            {
                SignalLightBool = true;

                for (int i = 0; i < SignalsLevel_12.Length; i++)
                {
                    Material[] mats = SignalsLevel_12[i].GetComponent<Renderer>().materials;

                    if (light == 1)
                    {
                        mats[1] = SignalMatOff;
                    }

                    if (light == 2)
                    {
                        mats[2] = SignalMatOff;
                    }

                    SignalsLevel_12[i].GetComponent<Renderer>().materials = mats;
                }
            }

            else
            {
                SignalLightBool = false;

                for (int i = 0; i < SignalsLevel_12.Length; i++)
                {
                    Material[] mats = SignalsLevel_12[i].GetComponent<Renderer>().materials;

                    if (light == 1)
                    {
                        mats[1] = SignalMatRed;
                    }

                    if (light == 2)
                    {
                        mats[2] = SignalMatGreen;
                    }

                    SignalsLevel_12[i].GetComponent<Renderer>().materials = mats;
                }
            }
        }

        // The flag is read only after the tick, so clearing it ends the chain once its current
        // wait and flip are done.
        if (SignalLightStillBlinkBool)
        {
            if (light == 1)
            {
                StartCoroutine(SignalBlink(level, light, 0.25f));
            }

            if (light == 2)
            {
                StartCoroutine(SignalBlink(level, light, 0.5f));
            }
        }
    }

    /// <summary>
    /// Switches the blinking colour. After half a second it turns both slots off on every level's
    /// signals, re-enables blinking and starts a new chain for the requested light on the current
    /// level. Callers clear SignalLightStillBlinkBool first so the old chain ends at its next tick;
    /// the half-second wait is as long as one period of either chain.
    /// </summary>
    IEnumerator ChangeSignalBlink(int light)
    {
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < SignalsLevel_3.Length; i++)
        {
            Material[] mats = SignalsLevel_3[i].GetComponent<Renderer>().materials;
            mats[1] = SignalMatOff;
            mats[2] = SignalMatOff;
            SignalsLevel_3[i].GetComponent<Renderer>().materials = mats;
        }

        for (int i = 0; i < SignalsLevel_8.Length; i++)
        {
            Material[] mats = SignalsLevel_8[i].GetComponent<Renderer>().materials;
            mats[1] = SignalMatOff;
            mats[2] = SignalMatOff;
            SignalsLevel_8[i].GetComponent<Renderer>().materials = mats;
        }

        for (int i = 0; i < SignalsLevel_10.Length; i++)
        {
            Material[] mats = SignalsLevel_10[i].GetComponent<Renderer>().materials;
            mats[1] = SignalMatOff;
            mats[2] = SignalMatOff;
            SignalsLevel_10[i].GetComponent<Renderer>().materials = mats;
        }

        for (int i = 0; i < SignalsLevel_12.Length; i++)
        {
            Material[] mats = SignalsLevel_12[i].GetComponent<Renderer>().materials;
            mats[1] = SignalMatOff;
            mats[2] = SignalMatOff;
            SignalsLevel_12[i].GetComponent<Renderer>().materials = mats;
        }

        // Set before the new chain starts, because that chain checks the flag after its first
        // tick.
        SignalLightStillBlinkBool = true;

        if (light == 1)
        {
            StartCoroutine(SignalBlink(GameController.LEVEL, 1, 0.25f));
        }

        else if (light == 2)
        {
            StartCoroutine(SignalBlink(GameController.LEVEL, 2, 0.5f));
        }
    }

    /// <summary>
    /// Applies a result by keyword: pass; fail for a crash; fail1 for a missed stop or time running
    /// out; and moreStationsRemaining. Any other string does nothing.
    /// </summary>
    void LevelPassFailFunc(string what)
    {
        if (what == "pass")
        {
            GameStop = true;
            LevelPassFail = 1;
            // Coins grow by the run's XP plus 250. Example: 750 XP from horn and bell adds 1000
            // coins. XP is then set to 0.
            PlayerPrefs.SetInt("COINS", PlayerPrefs.GetInt("COINS") + GameController.XP + 250);
            GameController.XP = 0;

            // Only a pass of the highest unlocked level raises MAXLEVEL, so replays do not advance
            // it. Example: MAXLEVEL 8, passing level 8 gives 9, which is divisible by 3, so
            // SKILLLEVEL also rises by 1.
            if (GameController.LEVEL == PlayerPrefs.GetInt("MAXLEVEL"))
            {
                PlayerPrefs.SetInt("MAXLEVEL", PlayerPrefs.GetInt("MAXLEVEL") + 1);

                if (PlayerPrefs.GetInt("MAXLEVEL") % 3 == 0)
                {
                    PlayerPrefs.SetInt("SKILLLEVEL", PlayerPrefs.GetInt("SKILLLEVEL") + 1);
                }
            }

            // PlayerPrefs.Save writes the changed values to disk now.
            PlayerPrefs.Save();
            ShowHideGUI(false);
            BlinkOff();
            StartCoroutine(ShowAdWhenReady());
            StartCoroutine(ShowPanelCO("PanelPass"));
        }

        else if (what == "fail")
        {
            // A crash shows the fail panel only after ShowPanelCO's delay of about 1.76 s, while
            // the explosion plays. The run's XP is discarded.
            GameStop = true;
            LevelPassFail = 2;
            ShowHideGUI(false);
            BlinkOff();

            GameController.XP = 0;
            StartCoroutine(ShowAdWhenReady());
            StartCoroutine(ShowPanelCO("PanelFail"));
        }

        else if (what == "fail1")
        {
            // A missed stop or time-out shows the fail panel at once, stops the train, plays the
            // failure sound and discards the run's XP.
            GameStop = true;
            ShowHideGUI(false);
            ShowHidePanels(true, "PanelFail");
            ExplosionMissionFailedGO.GetComponent<AudioSource>().Play();
            moveRef.ChangeSpeed(0);
            Txt_Speed.text = Math.Round(moveRef.speed * 8, 1).ToString() + " Km/h";
            BlinkOff();
            GameController.XP = 0;
            StartCoroutine(ShowAdWhenReady());
        }

        else if (what == "moreStationsRemaining")
        {
            // Sets GameStop, which blocks speed requests, adds 350 XP and shows the more-stations
            // panel. Btn_MoreStationsRemainingOK_Pressed clears GameStop so driving resumes.
            GameStop = true;
            ShowHideGUI(false);
            ShowHidePanels(true, "PanelMoreStations");
            GameController.XP += 350;
            XPGainTransition(350);
            Txt_XP.text = GameController.XP.ToString();
            BlinkOff();
        }
    }

    /// <summary>
    /// Delays a result panel by 0.01 s plus 1.75 s for PanelFail or 0.5 s for PanelPass. The waits
    /// use scaled time, so they do not finish while the time scale is 0.
    /// </summary>
    IEnumerator ShowPanelCO(string panel)
    {
        yield return new WaitForSeconds(0.01f);

        if (panel == "PanelFail")
        {
            yield return new WaitForSeconds(1.75f);
            ShowHidePanels(true, "PanelFail");
        }

        if (panel == "PanelPass")
        {
            yield return new WaitForSeconds(0.5f);
            ShowHidePanels(true, "PanelPass");
        }
    }

    /// <summary>
    /// Shows or hides the in-game controls as a group.
    /// </summary>
    void ShowHideGUI(bool what)
    {
        if (!what)
        {
            Slider.SetActive(false);
            Slider2.SetActive(false);
            HornGOGO.SetActive(false);
            BellGOGO.SetActive(false);
            BrakeGOGO.SetActive(false);
            PauseGOGO.SetActive(false);
            CameraChangeGOGO.SetActive(false);
        }

        else
        {
            Slider.SetActive(true);
            Slider2.SetActive(true);
            HornGOGO.SetActive(true);
            BellGOGO.SetActive(true);
            BrakeGOGO.SetActive(true);
            PauseGOGO.SetActive(true);
            CameraChangeGOGO.SetActive(true);
        }
    }

    /// <summary>
    /// Hides all four panels; Start calls it to clear the screen.
    /// </summary>
    void ShowHidePanels(bool what)
    {
        PanelFail.SetActive(false);
        PanelPass.SetActive(false);
        PanelPause.SetActive(false);
        PanelMoreStations.SetActive(false);
    }

    /// <summary>
    /// Shows or hides one panel by name. Hiding PanelMoreStations also brings the controls back. An
    /// unknown name does nothing.
    /// </summary>
    void ShowHidePanels(bool what, string panel)
    {
        if (what)
        {
            if (panel == "PanelFail")
            {
                PanelFail.SetActive(true);
            }

            if (panel == "PanelPass")
            {
                PanelPass.SetActive(true);
            }

            if (panel == "PanelPause")
            {
                PanelPause.SetActive(true);
            }

            if (panel == "PanelMoreStations")
            {
                PanelMoreStations.SetActive(true);
            }
        }

        else
        {
            if (panel == "PanelFail")
            {
                PanelFail.SetActive(false);
            }

            if (panel == "PanelPass")
            {
                PanelPass.SetActive(false);
            }

            if (panel == "PanelPause")
            {
                PanelPause.SetActive(false);
            }

            if (panel == "PanelMoreStations")
            {
                PanelMoreStations.SetActive(false);
                ShowHideGUI(true);
            }
        }
    }

    /// <summary>
    /// Starts a blink chain for the named prompt.
    /// </summary>
    public void Blink(string BlinkWhat)
    {
        StartCoroutine(BlinkCO(BlinkWhat));
    }

    /// <summary>
    /// Toggles the named prompt's first child every quarter second. FlipFlop is shared, so chains
    /// for different prompts running at once alternate one common phase. A chain keeps restarting
    /// while any of the horn, bell or brake flags is set, not only its own, but it changes its own
    /// child only while its own flag is set.
    /// </summary>
    IEnumerator BlinkCO(string BlinkWhat)
    {
        FlipFlop = !FlipFlop;
        yield return new WaitForSeconds(0.25f);

        if (FlipFlop)
        {
            if (BlinkWhat == "Bell" && BellForMoneyDone)
            {
                BlinkBell.transform.GetChild(0).gameObject.SetActive(true);
            }

            if (BlinkWhat == "Horn" && HornForMoneyDone)
            {
                BlinkHorn.transform.GetChild(0).gameObject.SetActive(true);
            }

            if (BlinkWhat == "Brake" && BlinkBrakeBoolOnOff)
            {
                BlinkBrake.transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        else
        {
            if (BlinkWhat == "Bell" && BellForMoneyDone)
            {
                BlinkBell.transform.GetChild(0).gameObject.SetActive(false);
            }

            if (BlinkWhat == "Horn" && HornForMoneyDone)
            {
                BlinkHorn.transform.GetChild(0).gameObject.SetActive(false);
            }

            if (BlinkWhat == "Brake" && BlinkBrakeBoolOnOff)
            {
                BlinkBrake.transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        // With no flag left the chain ends; the visible prompt is removed by BlinkOff, which hides
        // the parent objects.
        if (BellForMoneyDone || HornForMoneyDone || BlinkBrakeBoolOnOff)
        {
            StartCoroutine(BlinkCO(BlinkWhat));
        }

        else
        {
            BlinkBrakeBoolOnOff = false;
        }
    }

    /// <summary>
    /// Hides one prompt background and leaves its flag as it is.
    /// </summary>
    void BlinkOff(string BlinkOffWhatBG)
    {
        if (BlinkOffWhatBG == "Bell")
        {
            BlinkBell.SetActive(false);
        }

        if (BlinkOffWhatBG == "Horn")
        {
            BlinkHorn.SetActive(false);
        }

        if (BlinkOffWhatBG == "Brake")
        {
            BlinkBrake.SetActive(false);
        }
    }

    /// <summary>
    /// Hides all three prompts and ends brake blinking. The horn and bell flags are left as they
    /// are, so their chains stop only when an event or a button press clears them.
    /// </summary>
    void BlinkOff()
    {
        BlinkBell.SetActive(false);
        BlinkHorn.SetActive(false);
        BlinkBrake.SetActive(false);
        BlinkBrakeBoolOnOff = false;
    }

    /// <summary>
    /// Shows the prompt background, then starts its blink chain; each call adds a new chain.
    /// </summary>
    void BlinkBGOn(string BlinkWhatBG)
    {
        if (BlinkWhatBG == "Bell")
        {
            BlinkBell.SetActive(true);
        }

        if (BlinkWhatBG == "Horn")
        {
            BlinkHorn.SetActive(true);
        }

        if (BlinkWhatBG == "Brake")
        {
            BlinkBrake.SetActive(true);
        }

        Blink(BlinkWhatBG);
    }

    /// <summary>
    /// Reloads scene_003. The static GameController.LEVEL keeps its value across the load, so the
    /// same level is set up again.
    /// </summary>
    public void Btn_RestartLevel_Pressed()
    {
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();
        Application.LoadLevel("scene_003");
    }

    /// <summary>
    /// Resumes after a station stop: shows the controls, lets speed requests through again and
    /// hides the panel.
    /// </summary>
    public void Btn_MoreStationsRemainingOK_Pressed()
    {
        ShowHideGUI(true);
        GameStop = false;
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();
        PanelMoreStations.SetActive(false);
    }

    /// <summary>
    /// Time scale 0 freezes every scaled-time wait in this class, so speed ramps, blinking, signals
    /// and the countdown stop until Continue sets it back to 1. The running-sound object is found
    /// by the name TrainMoving on each press.
    /// </summary>
    public void Btn_Pause_Pressed()
    {
        ShowHideGUI(false);
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();
        GameObject.Find("TrainMoving").GetComponent<AudioSource>().Stop();
        Time.timeScale = 0;
        ShowHidePanels(true, "PanelPause");
        StartCoroutine(ShowAdWhenReady());
    }

    /// <summary>
    /// Applies the placement for the current index, then advances it. 1 moves the camera to (-1.75,
    /// 3.13, -4.54) turned 5 degrees, 2 to (0, 2.5, 2.3), 3 to (0, 4.33, -5.25) pitched down 15
    /// degrees, then the index wraps back to 1.
    /// </summary>
    public void Btn_ChangeCamera_Pressed()
    {
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();

        if (TrainCameraCurrentPosition == 1)
        {
            CameraMain.transform.localPosition = new Vector3(-1.75f, 3.13f, -4.54f);
            CameraMain.transform.localRotation = Quaternion.Euler(0, 5, 0);
        }

        else if (TrainCameraCurrentPosition == 2)
        {
            CameraMain.transform.localPosition = new Vector3(0, 2.5f, 2.3f);
            CameraMain.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }

        else if (TrainCameraCurrentPosition == 3)
        {
            CameraMain.transform.localPosition = new Vector3(0, 4.33f, -5.25f);
            CameraMain.transform.localRotation = Quaternion.Euler(15, 0, 0);
        }

        TrainCameraCurrentPosition++;

        if (TrainCameraCurrentPosition == 4)
        {
            TrainCameraCurrentPosition = 1;
        }
    }

    /// <summary>
    /// Restarts the running sound only if the speed is above 1, then restores normal time and hides
    /// the pause panel.
    /// </summary>
    public void Btn_Continue_Pressed()
    {
        ShowHideGUI(true);
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();

        if (moveRef.speed > 1)
        {
            GameObject.Find("TrainMoving").GetComponent<AudioSource>().Play();
        }

        Time.timeScale = 1;
        ShowHidePanels(false, "PanelPause");
    }

    public void Btn_MainMenu_Pressed()
    {
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Levels 3, 8 and 10 move on to 4, 9 and 11, and all three load scene_004. For any other level
    /// the button only plays the click.
    /// </summary>
    public void Btn_ContinueNextLevel_Pressed()
    {
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();

        if (GameController.LEVEL == 3)
        {
            GameController.LEVEL = 4;
            Application.LoadLevel("scene_004");
        }

        if (GameController.LEVEL == 8)
        {
            GameController.LEVEL = 9;
            Application.LoadLevel("scene_004");
        }

        if (GameController.LEVEL == 10)
        {
            GameController.LEVEL = 11;
            Application.LoadLevel("scene_004");
        }
    }

    /// <summary>
    /// Jumps straight to driving. It starts the countdown if it has not started, deactivates all
    /// twelve intro cameras whatever the level, and sets StartProgress to 4 so later Event1 calls
    /// do not advance the intro.
    /// </summary>
    public void Btn_SkipInitialCameraMovement_Pressed()
    {
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();
        ShowHideGUI(true);

        if (!CountDownTimerBool)
        {
            StartCoroutine(CountDownTimerCO());
        }

        StartCamera1.SetActive(false);
        StartCamera2.SetActive(false);
        StartCamera3.SetActive(false);
        StartCamera4.SetActive(false);

        StartCamera1_10.SetActive(false);
        StartCamera2_10.SetActive(false);
        StartCamera3_10.SetActive(false);
        StartCamera4_10.SetActive(false);

        StartCamera1_12.SetActive(false);
        StartCamera2_12.SetActive(false);
        StartCamera3_12.SetActive(false);
        StartCamera4_12.SetActive(false);

        Btn_SkipInitialCameraMovementGO.SetActive(false);
        StartProgress = 4;
        TrainStop = false;
        CameraMain.SetActive(true);
    }

    /// <summary>
    /// Ticks once a second: decrements and shows TimeLeft, waits, then stops if a pass or crash has
    /// set LevelPassFail, fails with fail1 once time is used up, or restarts itself. Starting from
    /// 200, the display reaches 0 after 199 seconds and the failure fires one second later.
    /// </summary>
    IEnumerator CountDownTimerCO()
    {
        if (!CountDownTimerBool)
        {
            CountDownTimerBool = true;
        }

        TimeLeft--;
        Txt_Time.text = TimeLeft.ToString();
        yield return new WaitForSeconds(1);
        // Checked after the wait, so the tick in progress when a pass or crash happens is the
        // last.
        if (LevelPassFail != 0) yield break;

        if (TimeLeft < 1)
        {
            LevelPassFailFunc("fail1");
        }

        if (TimeLeft > 0)
        {
            StartCoroutine(CountDownTimerCO());
        }
    }

    /// <summary>
    /// Puts the "+XP" label at (-310, -50) at scale 1.5 and starts its slide.
    /// </summary>
    void XPGainTransition(int xp)
    {
        Txt_XPTransition.text = "+" + xp.ToString();
        Txt_XPTransition.transform.localPosition = new Vector3(-310, -50, 0);
        Txt_XPTransition.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        StartCoroutine(XPGainTransitionCO(xp));
    }

    /// <summary>
    /// Moves the label 3.5 units right and shrinks it by 0.02 per step until x reaches -150. That
    /// takes 46 steps, ending at x = -149 and scale 0.58. A coroutine resumes at most once per
    /// frame, so each 0.0125 s wait lasts at least one frame.
    /// </summary>
    IEnumerator XPGainTransitionCO(int xp)
    {
        while (Txt_XPTransition.transform.localPosition.x < -150)
        {
            DummyV3 = Txt_XPTransition.transform.localPosition;
            DummyV3.x += 3.5f;
            Txt_XPTransition.transform.localPosition = DummyV3;
            DummyV3 = Txt_XPTransition.transform.localScale;
            DummyV3.x -= 0.02f;
            DummyV3.y -= 0.02f;
            Txt_XPTransition.transform.localScale = DummyV3;
            yield return new WaitForSeconds(0.0125f);
        }

        // y was set to -50 by XPGainTransition, so after a normal slide the label is parked at x =
        // 300 with scale 1.
        if (Txt_XPTransition.transform.localPosition.y >= -150)
        {
            Txt_XPTransition.transform.localPosition = new Vector3(300, -50, 0);
            Txt_XPTransition.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Waits one real-time second, which a time scale of 0 does not pause, then polls every frame
    /// until an ad is ready and shows it. It is started on load, on pass, on both kinds of failure
    /// and on pause.
    /// </summary>
    IEnumerator ShowAdWhenReady()
    {
        yield return new  WaitForSecondsRealtime(1);

        while (!Advertisement.isReady())
        {
            yield return null;
        }
        
        Advertisement.Show();
    }
}
