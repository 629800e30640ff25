/*
 * Runs one train-driving level scene, either level 1 or level 5 depending on GameController.LEVEL.
 * Start reads the selected train from PlayerPrefs to enable and paint one engine and its boggies,
 * assigns the track path, hides the other level's props, starts the signal blinking and turns on
 * the first intro camera. The public Event0 to Event9 handlers switch on the current path
 * container names to do four things: advance the intro camera chain through StartProgress 0 to 4,
 * switch tracks from Slider2, arm the horn, bell and brake prompts, and set TrainStop at stations.
 * Speed changes run as coroutines that step moveRef.speed toward a target every 0.25 seconds, and
 * Update completes a requested stop once speed drops below 0.15. LevelPassFailFunc is the shared
 * ending: it sets GameStop, settles XP, coins and unlock progress, hides the controls and shows a
 * panel and an ad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;
using SWS;

public class Lvl1 : MonoBehaviour
{
	/// <summary>
	/// The player train's mover: Update mirrors its speed into GameController.moveRefSpeed every
	/// frame, and every speed change in this class goes through its ChangeSpeed.
	/// </summary>
	public splineMove moveRef; 
	/// <summary>
	/// Mover of the second train; a collision with "2ndTrains" stops it, and the Level1d case in
	/// Event2 starts it at 7.5.
	/// </summary>
	public splineMove moveRef2; 

	public GameObject TrainEngine1;
	public GameObject TrainEngine2;
	public GameObject TrainEngine3;

	/// <summary>
	/// Start recolours only entries 0 and 1, so the array needs at least two boggies.
	/// </summary>
	public GameObject[] TrainBoggies;
	/// <summary>
	/// Start reads TrainMats indexes 0 to 8 and BoggyMats indexes 0 to 6, so the arrays need nine
	/// and seven entries.
	/// </summary>
	public Material[] TrainMats;
	public Material[] BoggyMats;

//--------InitialCameraMovementVars--------
	public splineMove moveRefStartCamera1;
	public splineMove moveRefStartCamera2;
	public splineMove moveRefStartCamera3;
	public splineMove moveRefStartCamera4;

	public splineMove moveRefStartCamera1_5;
	public splineMove moveRefStartCamera2_5;
	public splineMove moveRefStartCamera3_5;
	public splineMove moveRefStartCamera4_5;

	public GameObject Train2;

	public GameObject CameraMain;
	public GameObject StartCamera1;
	public GameObject StartCamera2;
	public GameObject StartCamera3;
	public GameObject StartCamera4;

	public GameObject StartCamera1_5;
	public GameObject StartCamera2_5;
	public GameObject StartCamera3_5;
	public GameObject StartCamera4_5;

//--------AudienceGO-------
	public GameObject[] Audience_Lvl1;
	public GameObject[] Audience_Lvl5;
//--------GUI GO--------
	public GameObject Btn_SkipInitialCameraMovementGO;
	public GameObject ButtonClickAudioGO;
	public GameObject Slider;
	public GameObject Slider2;
	public GameObject HornGO;
	public GameObject BellGO;
	public GameObject BrakeGO;
	public GameObject ExplosionGO;
	public GameObject ExplosionMissionFailedGO;
	public GameObject PauseGOGO;
	public GameObject CameraChangeGOGO;
	public GameObject HornGOGO;
	public GameObject BellGOGO;
	public GameObject BrakeGOGO;
	public GameObject PanelPause;
	public GameObject PanelFail;
	public GameObject PanelPass;
	public GameObject PanelMoreStations;
	public GameObject BlinkBell;
	public GameObject BlinkHorn;
	public GameObject BlinkBrake;
	/// <summary>
	/// Armed by Event2 or Event5 before a station; while true it keeps the blink coroutines
	/// looping, and BlinkOff() clears it.
	/// </summary>
	bool BlinkBrakeBoolOnOff;
	public GameObject[] TrainStopDummy;
//--------Particle Systems--------
	public GameObject ExplosionPSGO0;
	public GameObject ExplosionPSGO1;
	public GameObject ExplosionPSGO2;
//--------PathStrings--------
	public string pathNamea;
	public string pathNameb;
	public string pathNamec;
	public string pathNamed;
	public string pathNameTrain2;
	public string pathStartCamera1;
	public string pathStartCamera2;
	public string pathStartCamera3;
	public string pathStartCamera4;
	public string pathStartCamera1_5;
	public string pathStartCamera2_5;
	public string pathStartCamera3_5;
	public string pathStartCamera4_5;
	public PathManager pathContainer1;
	public PathManager pathContainer2;
	public PathManager pathContainerStartCamera1;
	public PathManager pathContainerStartCamera2;
	public PathManager pathContainerStartCamera3;
	public PathManager pathContainerStartCamera4;
	public PathManager pathContainerStartCamera1_5;
	public PathManager pathContainerStartCamera2_5;
	public PathManager pathContainerStartCamera3_5;
	public PathManager pathContainerStartCamera4_5;
//--------OtherGameObjects--------
	public GameObject[] SignBoardTurnsLevel_1;
	public GameObject[] SignBoardTurnsLevel_5;
	public GameObject[] SignBoardStopLevel_1;
	public GameObject[] SignBoardStopLevel_5;
	public GameObject[] ObstaclesLevel_1;
	public GameObject[] ObstaclesLevel_5;
	public GameObject[] SignalsLevel_1;
	public GameObject[] SignalsLevel_5;
	public Material SignalMatRed;
	public Material SignalMatGreen;
	public Material SignalMatOff;
//--------NonPublicVars--------
	bool SignalLightBool = true;
	/// <summary>
	/// While true, each SignalBlink tick schedules the next one; clearing it ends the running chain
	/// at its next tick.
	/// </summary>
	bool SignalLightStillBlinkBool = true;
	/// <summary>
	/// True while a horn reward is on offer. Event1 sets it at Level1c; Btn_Horn_Pressed (+250 XP)
	/// or Event2 at Level1c clears it.
	/// </summary>
	bool HornForMoneyDone;
	/// <summary>
	/// True while a bell reward is on offer. Event3 sets it at Level1d; Btn_Bell_Pressed (+500 XP)
	/// or Event4 at Level1d clears it.
	/// </summary>
	bool BellForMoneyDone;
	/// <summary>
	/// Set by a station trigger (Event3 on Level1a, Event6 on Level1d). Update clears it once speed
	/// falls below 0.15; if the train reaches the next trigger (Event4 or Event7) first, the level
	/// fails.
	/// </summary>
	bool TrainStop;
	/// <summary>
	/// Set to 1 on pass and 2 on collision fail; CountDownTimerCO stops ticking once it is nonzero.
	/// </summary>
	int LevelPassFail;
	/// <summary>
	/// Intro progress: values 0 to 3 mark which start camera is active, and 4 means the intro is
	/// over and brake and stop prompts may fire.
	/// </summary>
	int StartProgress;
	/// <summary>
	/// Start sets this to 1 and each station trigger decrements it. When a stop completes with a
	/// value below 1 the level passes; otherwise the "more stations" panel is shown.
	/// </summary>
	int StationsLeft;
	bool CollisionDone;
	/// <summary>
	/// Keeps Event1 and the skip button from starting a second countdown chain.
	/// </summary>
	bool CountDownTimerBool;
	/// <summary>
	/// Seconds left. Each tick decrements before displaying, so the first value shown is 99.
	/// </summary>
	int TimeLeft = 100;
	/// <summary>
	/// Camera preset that the next change-camera press applies; it cycles 1, 2, 3.
	/// </summary>
	int TrainCameraCurrentPosition = 1;
//--------GUI Vars--------
	public Text Txt_XPTransition;
	public Text Txt_XP;
	public Text Txt_Time;
	public Text Txt_Speed;
	/// <summary>
	/// Shared on/off phase that every BlinkCO chain toggles.
	/// </summary>
	bool FlipFlop;
	/// <summary>
	/// SpeedGap and SpeedStep are scratch values shared by ChangeSpeedCO and BrakePressedCO.
	/// </summary>
	float SpeedGap;
	float SpeedStep;
	/// <summary>
	/// Latest requested target speed. A ChangeSpeedCO chain whose own target no longer matches it
	/// stops at its next check.
	/// </summary>
	float WantedSpeed;
	/// <summary>
	/// While true, ChangeSpeedCO does nothing. Every level ending sets it, and
	/// Btn_MoreStationsRemainingOK_Pressed clears it.
	/// </summary>
	bool GameStop;
	/// <summary>
	/// Prevents stacking brake chains; ChangeSpeed resets it so the brake can be applied again
	/// after the throttle moves.
	/// </summary>
	bool BrakeAlreadyApplied;
	Vector3 DummyV3;

	void Start ()
	{
		//--------Ads--------
		Advertisement.Initialize("YOUR_GAME_ID", false);
		// Shows an ad once the ad service is ready, starting one realtime second after the scene
		// begins.
		StartCoroutine(ShowAdWhenReady());

	//--------GUIActive--------	
		ShowHideGUI(false);
		ShowHidePanels(false);

	//--------TrainSelection--------
		StartProgress = 0;

		// The stored value is compared with the Globals.TrainType values. A value matching none
		// leaves every engine inactive and the boggy materials unchanged.
		if (PlayerPrefs.GetInt("SelectedTrain") == (int)Globals.TrainType.TrainType1)
		{
			TrainEngine1.SetActive(true);
			// Renderer.materials returns a copy of the array, so it is edited and then assigned
			// back; writing elements alone would not change the renderer.
			Material[] mats = TrainEngine1.GetComponent<Renderer>().materials;
			mats[0] = TrainMats[0];
			mats[1] = TrainMats[1];
			TrainEngine1.GetComponent<Renderer>().materials = mats;

			// Types 1, 5 and 6 share TrainEngine1 with material pairs 0-1, 2-3 and 4-5; types 2, 4
			// and 7 share TrainEngine2 with materials 6, 7 and 8.
			for (int i = 0; i < 2; i++)
			{
				TrainBoggies[i].GetComponent<Renderer>().material = BoggyMats[0];
			}
		}
		else if (PlayerPrefs.GetInt("SelectedTrain") == (int)Globals.TrainType.TrainType2)
		{
			TrainEngine2.SetActive(true);
			// TrainEngine2's materials live on its first child, and only slot 0 is replaced.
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
			// Type 3 keeps the engine's own materials and only recolours the boggies.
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

	//--------TrackSelection--------
		switch (GameController.LEVEL)
		{
		case 1:
			moveRef.pathContainer = pathContainer1;

			// Hides every level-5 prop so that only level 1's layout remains.
			for (int i = 0; i < SignBoardTurnsLevel_5.Length; i++)
			{
				SignBoardTurnsLevel_5[i].SetActive(false);
			}
			for (int i = 0; i < SignBoardStopLevel_5.Length; i++)
			{
				SignBoardStopLevel_5[i].SetActive(false);
			}
			for (int i = 0; i < ObstaclesLevel_5.Length; i++)
			{
				ObstaclesLevel_5[i].SetActive(false);
			}
			for (int i = 0; i < SignalsLevel_5.Length; i++)
			{
				SignalsLevel_5[i].SetActive(false);
			}
			for (int i = 0; i < Audience_Lvl5.Length; i++)
			{
				Audience_Lvl5[i].SetActive(false);
			}

			// Blinks the green lamp (material slot 2) on the level-1 signals, toggling every 0.5
			// seconds.
			StartCoroutine(SignalBlink(1, 2, 0.5f));

			// First of four intro cameras; Event1 hands over to the next one.
			StartCamera1.SetActive(true);
			// A single station, so the first completed stop passes the level.
			StationsLeft = 1;
			break;
		case 5:
			moveRef.pathContainer = pathContainer2;

			// Level 5 adds the second train that moveRef2 drives.
			Train2.SetActive(true);

			for (int i = 0; i < SignBoardTurnsLevel_1.Length; i++)
			{
				SignBoardTurnsLevel_1[i].SetActive(false);
			}
			for (int i = 0; i < SignBoardStopLevel_1.Length; i++)
			{
				SignBoardStopLevel_1[i].SetActive(false);
			}
			for (int i = 0; i < ObstaclesLevel_1.Length; i++)
			{
				ObstaclesLevel_1[i].SetActive(false);
			}
			for (int i = 0; i < SignalsLevel_1.Length; i++)
			{
				SignalsLevel_1[i].SetActive(false);
			}
			for (int i = 0; i < Audience_Lvl1.Length; i++)
			{
				Audience_Lvl1[i].SetActive(false);
			}

			StartCoroutine(SignalBlink(5, 2, 0.5f));

			StartCamera1_5.SetActive(true);
			StationsLeft = 1;
			break;
		}
	}

	void Update()
	{
		// Publishes the player's speed each frame for other scripts.
		GameController.moveRefSpeed = moveRef.speed;

		// A stop counts once the train drops below 0.15 after a station trigger. Clearing
		// TrainStop makes this fire once. For example, Event3 lowers StationsLeft from 1 to 0,
		// then the train slows to 0.1 and the level passes.
		if (TrainStop && moveRef.speed < 0.15f)
		{
			if (StationsLeft < 1)
			{
				LevelPassFailFunc("pass");
			}
			else if (StationsLeft > 0)
			{
				LevelPassFailFunc("moreStationsRemaining");
			}
			TrainStop = false;
		}
	}

	void OnCollisionEnter(Collision col)
	{
		// Only the first collision with an obstacle or the second train ends the level. Other tags
		// leave the latch open.
		if (!CollisionDone)
		{
			if (col.gameObject.tag == "Obstacle")
			{
				// Restores normal time so the scaled delay in ShowPanelCO can elapse even if the
				// game was paused.
				Time.timeScale = 1;
				GameStop = true;
				moveRef.ChangeSpeed(0);
				// The displayed km/h is the mover speed times 8, rounded to one decimal: a speed
				// of 10 shows "80 Km/h".
				Txt_Speed.text = Math.Round(moveRef.speed * 8, 1) + " Km/h";
				ExplosionPSGO0.SetActive(true);
				ExplosionPSGO1.SetActive(true);
				ExplosionPSGO2.SetActive(true);
				ExplosionGO.GetComponent<AudioSource>().Play();
				LevelPassFailFunc("fail");
			}
			if (col.gameObject.tag == "2ndTrains")
			{
				Time.timeScale = 1;
				GameStop = true;
				moveRef.ChangeSpeed(0);
				Txt_Speed.text = Math.Round(moveRef.speed * 8, 1) + " Km/h";
				moveRef2.ChangeSpeed(0);
				ExplosionPSGO0.SetActive(true);
				ExplosionPSGO1.SetActive(true);
				ExplosionPSGO2.SetActive(true);
				ExplosionGO.GetComponent<AudioSource>().Play();
				LevelPassFailFunc("fail");
			}
			CollisionDone = col.gameObject.tag == "Obstacle" || col.gameObject.tag == "2ndTrains";
		}
	}

	public void Btn_Break_Pressed()
	{
		// A slider value of 0 is also what keeps BrakePressedCO going; moving the slider off 0
		// ends the braking chain.
		Slider.GetComponent<Slider>().value = 0;

		// Only one brake chain runs at a time; the speed text and sound still play on every press.
		if (!BrakeAlreadyApplied)
		{
			BrakeAlreadyApplied = true;
			StartCoroutine(BrakePressedCO());
		}
		Txt_Speed.text = Math.Round(moveRef.speed * 8, 1) + " Km/h";
		BrakeGO.GetComponent<AudioSource>().Play();
	}

	public void Btn_Horn_Pressed()
	{
		HornGO.GetComponent<AudioSource>().Play();

		// Pays the horn reward once per armed prompt and hides the horn highlight.
		if (HornForMoneyDone)
		{
			HornForMoneyDone = false;
			GameController.XP += 250;
			XPGainTransition(250);
			BlinkOff("Horn");
			Txt_XP.text = GameController.XP.ToString();
		}
	}

	public void Btn_Bell_Pressed()
	{
		BellGO.GetComponent<AudioSource>().Play();

		// Pays 500 XP once per armed bell prompt and hides the bell highlight.
		if (BellForMoneyDone)
		{
			BellForMoneyDone = false;
			GameController.XP += 500;
			XPGainTransition(500);
			BlinkOff("Bell");
			Txt_XP.text = GameController.XP.ToString();
		}
	}

//----------SpeedChange----------
	public void ChangeSpeed(float Speed) //Accelerate and Brake are done through this function
	{
		// Rounds the target to one decimal, stores it as the latest target and starts a new
		// stepping chain. An older chain finishes the step it is waiting on, then ends at its next
		// check because its target no longer matches.
		WantedSpeed = (float)Math.Round(Speed, 1);
		BrakeAlreadyApplied = false;
		StartCoroutine(ChangeSpeedCO(WantedSpeed));
	}

//Used for accelerate/brake buttons
	IEnumerator ChangeSpeedCO(float LocalWantedSpeed)
	{
		if (!GameStop)
		{
			Txt_Speed.text = Math.Round(moveRef.speed * 8, 1) + " Km/h";
		
			if (LocalWantedSpeed == WantedSpeed)
			{
				yield return new WaitForSeconds(0.25f);
				// The gap is measured after the 0.25 s wait, so it reflects any steps taken
				// meanwhile.
				SpeedGap = (float)Math.Round(LocalWantedSpeed - moveRef.speed, 1);

			//Calc Acceleration/ Deceleration Amount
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
				else
				{
					if (SpeedGap > 10)
					{
						SpeedStep = (float)Math.Round(SpeedGap / 50, 2);
					}
					else if (SpeedGap > 5 && SpeedGap <= 10)
					{
						SpeedStep = (float)Math.Round(SpeedGap / 30, 2);
					}
					else if (SpeedGap > 0 && SpeedGap <= 5)
					{
						SpeedStep = (float)Math.Round(SpeedGap / 15, 2);
					}
				}

			//Normalize SpeedGap (all values must be >= 0)
				if (SpeedGap < 0)
				{
					SpeedGap = SpeedGap * -1;
				}
			//Apply Acceleration/ Deceleration
				if (moveRef.speed > LocalWantedSpeed) //Decelerate
				{
					// The new speed is rounded to one decimal. For example, 5.0 minus a step of
					// 0.13 becomes 4.9.
					moveRef.ChangeSpeed((float)Math.Round(moveRef.speed - SpeedStep, 1));
				}
				else //Accelerate
				{
					moveRef.ChangeSpeed((float)Math.Round(moveRef.speed + SpeedStep, 1));
				}
					
			//Determine if more Acceleration/ Deceleration is necessary
				SpeedGap = moveRef.speed - LocalWantedSpeed;
				if (SpeedGap < 0) 
				{
					SpeedGap = SpeedGap * -1;
				}
				// The chain keeps stepping until the speed is within 0.8 of the target. A nonzero
				// target can therefore settle anywhere from 4.2 to 5.8 for a target of 5, while a
				// target of 0 is snapped to exactly 0.
				if (SpeedGap > 0.8f)
				{
					StartCoroutine(ChangeSpeedCO(LocalWantedSpeed));
				}
				else
				{
					if (LocalWantedSpeed == 0.0f)
					{
						moveRef.ChangeSpeed(0.0f);
						Txt_Speed.text = Math.Round(moveRef.speed * 8, 1) + " Km/h";
					}
				}	
			}	
		}
	}

	IEnumerator BrakePressedCO()
	{
		Txt_Speed.text = Math.Round(moveRef.speed * 8, 1) + " Km/h";

		yield return new WaitForSeconds(0.25f);
		// The target is 0, so the gap is the current speed. The steps are coarser than in
		// ChangeSpeedCO: over 10 gives /30, 5 to 10 gives /20, 2 to 5 gives /8, and up to 2 gives
		// /3. For example, speed 12 gives step 0.4 and a new speed of 11.6.
		SpeedGap = (float)Math.Round(moveRef.speed, 1);

		//Calc Deceleration Amount
		if (SpeedGap > 10)
		{
			SpeedStep = (float)Math.Round(SpeedGap / 30, 2);
		}
		else if (SpeedGap > 5 && SpeedGap <= 10)
		{
			SpeedStep = (float)Math.Round(SpeedGap / 20, 2);
		}
		else if (SpeedGap > 2 && SpeedGap <= 5)
		{
			SpeedStep = (float)Math.Round(SpeedGap / 8, 2);
		}
		else if (SpeedGap > 0 && SpeedGap <= 2)
		{
			SpeedStep = (float)Math.Round(SpeedGap / 3, 2);
		}
		//Apply Deceleration
		if (moveRef.speed > 0f) //Decelerate
		{
			moveRef.ChangeSpeed((float)Math.Round(moveRef.speed - SpeedStep, 1));
		}
		else //Accelerate (NOT POSSIBLE)
		{
			moveRef.ChangeSpeed((float)Math.Round(moveRef.speed + SpeedStep, 1));
		}

		//Determine if more Deceleration is necessary
		SpeedGap = moveRef.speed;
		// Braking continues only while the throttle slider stays at 0. Once the speed is 0.8 or
		// less it snaps to 0, so 3 gives step 0.38 and 2.6, then 0.33 and 2.3, and so on.
		if (SpeedGap > 0.8f && Slider.GetComponent<Slider>().value == 0)
		{
			StartCoroutine(BrakePressedCO());
		}
		else if (SpeedGap <= 0.8f && Slider.GetComponent<Slider>().value == 0)
		{
			moveRef.ChangeSpeed(0.0f);
			Txt_Speed.text = Math.Round(moveRef.speed * 8, 1) + " Km/h";
		}
	}

	//------------------------------------------------------------
	public void Event0()
	{
		moveRef.moveToPath = true;
	}

	public void Event1()
	{
		moveRef.moveToPath = true;

		// Track switch: at Level1b, a Slider2 value above 1 moves the train onto the path named
		// pathNamec.
		switch (moveRef.pathContainer.name)
		{
		case "Level1b":
			if (Slider2.GetComponent<Slider>().value > 1)
			{
				moveRef.SetPath(WaypointManager.Paths[pathNamec]);
			}
			break;
		case "Level1c":
			// Arms the horn prompt once and starts its highlight blinking.
			if (!HornForMoneyDone)
			{
				Debug.Log("Blow Horn Now");
				HornForMoneyDone = true;
				BlinkBGOn("Horn");
			}
			break;
		default:
			break;
		}

		// At level 5, this waypoint on the second train's path switches the signals to the green
		// blink.
		switch (moveRef2.pathContainer.name)
		{
		case "Level1Train2":
			if (GameController.LEVEL == 5)
			{
				SignalLightStillBlinkBool = false;
				StartCoroutine(ChangeSignalBlink(2));
			}
			break;
		default:
			break;
		}

		// The four intro-camera blocks run from camera 4 down to camera 1. Each checks for the
		// StartProgress value its predecessor sets, so one Event1 call advances at most one stage;
		// in ascending order a single call would run 0 through 4.
		switch (moveRefStartCamera4.pathContainer.name)
		{
		case "StartCamera4":
			if (GameController.LEVEL == 1)
			{
				if (StartProgress == 3)
				{
					StartProgress++;
					CameraMain.SetActive(true);
					StartCamera4.SetActive(false);
					Btn_SkipInitialCameraMovementGO.SetActive(false);
				}
			}
			if (GameController.LEVEL == 5)
			{
				if (StartProgress == 3)
				{
					StartProgress++;
					CameraMain.SetActive(true);
					StartCamera4_5.SetActive(false);
					Btn_SkipInitialCameraMovementGO.SetActive(false);
				}
			}
			// Reaching 4 reveals the controls and starts the countdown, guarded so the skip button
			// and this path do not both start a countdown.
			if (StartProgress == 4)
			{
				ShowHideGUI(true);

				if (!CountDownTimerBool)
				{
					StartCoroutine(CountDownTimerCO());
				}
			}
			break;
		default:
			break;
		}
		switch (moveRefStartCamera3.pathContainer.name)
		{
		case "StartCamera3":
			if (GameController.LEVEL == 1)
			{
				if (StartProgress == 2)
				{
					StartProgress++;
					StartCamera4.SetActive(true);
					StartCamera3.SetActive(false);
				}
			}
			if (GameController.LEVEL == 5)
			{
				if (StartProgress == 2)
				{
					StartProgress++;
					StartCamera4_5.SetActive(true);
					StartCamera3_5.SetActive(false);
				}
			}
			break;
		default:
			break;
		}
		switch (moveRefStartCamera2.pathContainer.name)
		{
		case "StartCamera2":
			if (GameController.LEVEL == 1)
			{
				if (StartProgress == 1)
				{
					StartProgress++;
					StartCamera3.SetActive(true);
					StartCamera2.SetActive(false);
				}
			}
			if (GameController.LEVEL == 5)
			{
				if (StartProgress == 1)
				{
					StartProgress++;
					StartCamera3_5.SetActive(true);
					StartCamera2_5.SetActive(false);
				}
			}
			break;
		default:
			break;
		}
		switch (moveRefStartCamera1.pathContainer.name)
		{
		case "StartCamera1":
			if (GameController.LEVEL == 1)
			{
				if (StartProgress == 0)
				{
					StartProgress++;
					StartCamera2.SetActive(true);
					StartCamera1.SetActive(false);
				}
			}
			if (GameController.LEVEL == 5)
			{
				if (StartProgress == 0)
				{
					StartProgress++;
					StartCamera2_5.SetActive(true);
					StartCamera1_5.SetActive(false);
				}
			}
			break;
		default:
			break;
		}
	}

	public void Event2()
	{
		moveRef.moveToPath = true;

		switch (moveRef.pathContainer.name)
		{
		// Approaching the Level1a station after the intro, the brake highlight starts blinking
		// unless a stop is already pending.
		case "Level1a":
			if (!TrainStop && StartProgress == 4)
			{
				BlinkBrakeBoolOnOff = true;
				BlinkBGOn("Brake");
			}
			break;
		// The horn reward window closes here if the player did not use it.
		case "Level1c":
			if (HornForMoneyDone)
			{
				HornForMoneyDone = false;
				BlinkOff();
			}
			break;
		// Level1d: the horn sounds, the second train starts at 7.5, and the signals switch to the
		// red blink. ChangeSignalBlink drives only the level-5 signals.
		case "Level1d":
			HornGO.GetComponent<AudioSource>().Play();
			moveRef2.ChangeSpeed(7.5f);

			SignalLightStillBlinkBool = false;
			StartCoroutine(ChangeSignalBlink(1));
			break;
		default:
			break;
		}
	}

	public void Event3()
	{
		moveRef.moveToPath = true;

		switch (moveRef.pathContainer.name)
		{
		// Station trigger: marks a pending stop and counts the station; Update completes the stop.
		case "Level1a":
			if (!TrainStop && StartProgress == 4)
			{
				Debug.Log("Stop Train Now");
				TrainStop = true;
				StationsLeft--;
			}
			break;
		case "Level1c":
			// Track switch: at Level1c, a Slider2 value below 1 moves the train onto the path
			// named pathNamed.
			if (Slider2.GetComponent<Slider>().value < 1)
			{
				moveRef.SetPath(WaypointManager.Paths[pathNamed]);

			}
			break;
		case "Level1d":
			// Arms the bell prompt once and starts its highlight blinking.
			if (!BellForMoneyDone)
			{
				Debug.Log("Ring Bell Now");
				BellForMoneyDone = true;
				BlinkBGOn("Bell");
			}
			break;
		default:
			break;
		}
	}

	public void Event4()
	{
		moveRef.moveToPath = true;

		switch (moveRef.pathContainer.name)
		{
		case "Level1a":
			// Reaching this waypoint with the stop still pending means the train never dropped
			// below 0.15, so the mission fails.
			if (TrainStop)
			{
				TrainStop = false;
				LevelPassFailFunc("fail1");
			}
			break;
		case "Level1d":
			if (BellForMoneyDone)
			{
				BellForMoneyDone = false;
				BlinkOff();
			}
			break;
		default:
			break;
		}
	}

	public void Event5()
	{
		moveRef.moveToPath = true;

		switch (moveRef.pathContainer.name)
		{
		case "Level1d":
			// Same brake prompt as Level1a in Event2, for the Level1d station.
			if (!TrainStop && StartProgress == 4)
			{
				BlinkBrakeBoolOnOff = true;
				BlinkBGOn("Brake");
			}
			break;
		default:
			break;
		}
	}

	public void Event6()
	{
		moveRef.moveToPath = true;

		switch (moveRef.pathContainer.name)
		{
		case "Level1d":
			// Station trigger for Level1d; works the same way as Event3 on Level1a.
			if (!TrainStop && StartProgress == 4)
			{
				Debug.Log("Stop Train Now");
				TrainStop = true;
				StationsLeft--;
			}
			break;
		default:
			break;
		}
	}

	public void Event7()
	{
		moveRef.moveToPath = true;

		switch (moveRef.pathContainer.name)
		{
		case "Level1d":
			// Overran the Level1d station without completing the stop.
			if (TrainStop)
			{
				TrainStop = false;
				LevelPassFailFunc("fail1");
			}
			break;
		default:
			break;
		}
	}

	public void Event8()
	{
		moveRef.moveToPath = true;
	}

	public void Event9()
	{
		moveRef.moveToPath = true;
	}

	/// <summary>
	/// Waits, then toggles every signal of the given level between off and lit. Light 1 uses
	/// material slot 1 (red) and light 2 uses slot 2 (green), so each signal renderer needs at
	/// least three materials.
	/// </summary>
	IEnumerator SignalBlink(int level, int light, float time)
	{
		yield return new WaitForSeconds(time);

		if (level == 1)
		{
			if (!SignalLightBool)
			{
				SignalLightBool = true;

				for (int i = 0; i < SignalsLevel_1.Length; i++)
				{
					Material[] mats = SignalsLevel_1[i].GetComponent<Renderer>().materials;

					if (light == 1)
					{
						mats[1] = SignalMatOff;
					}
					if (light == 2)
					{
						mats[2] = SignalMatOff;
					}
					SignalsLevel_1[i].GetComponent<Renderer>().materials = mats;
				}
			}
			else
			{
				SignalLightBool = false;

				for (int i = 0; i < SignalsLevel_1.Length; i++)
				{
					Material[] mats = SignalsLevel_1[i].GetComponent<Renderer>().materials;

					if (light == 1)
					{
						mats[1] = SignalMatRed;
					}
					if (light == 2)
					{
						mats[2] = SignalMatGreen;
					}
					SignalsLevel_1[i].GetComponent<Renderer>().materials = mats;
				}
			}
		}

		if (level == 5)
		{
			if (!SignalLightBool)
			{
				SignalLightBool = true;

				for (int i = 0; i < SignalsLevel_5.Length; i++)
				{
					Material[] mats = SignalsLevel_5[i].GetComponent<Renderer>().materials;

					if (light == 1)
					{
						mats[1] = SignalMatOff;
					}
					if (light == 2)
					{
						mats[2] = SignalMatOff;
					}
					SignalsLevel_5[i].GetComponent<Renderer>().materials = mats;
				}
			}
			else
			{
				SignalLightBool = false;

				for (int i = 0; i < SignalsLevel_5.Length; i++)
				{
					Material[] mats = SignalsLevel_5[i].GetComponent<Renderer>().materials;

					if (light == 1)
					{
						mats[1] = SignalMatRed;
					}
					if (light == 2)
					{
						mats[2] = SignalMatGreen;
					}
					SignalsLevel_5[i].GetComponent<Renderer>().materials = mats;
				}
			}
		}

		// Reschedules itself while blinking is enabled: red every 0.25 s and green every 0.5 s.
		if (SignalLightStillBlinkBool)
		{
			if (light  == 1)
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
	/// The 0.5 s wait comes before the flag is set true again, so an old chain whose tick falls
	/// inside the wait sees false and ends. Both lamps on all signals of both levels are then
	/// turned off before the level-5 chain starts.
	/// </summary>
	IEnumerator ChangeSignalBlink(int light)
	{
		yield return new WaitForSeconds(0.5f);
	
		for (int i = 0; i < SignalsLevel_1.Length; i++)
		{
			Material[] mats = SignalsLevel_1[i].GetComponent<Renderer>().materials;

			mats[1] = SignalMatOff;
			mats[2] = SignalMatOff;

			SignalsLevel_1[i].GetComponent<Renderer>().materials = mats;
		}

		for (int i = 0; i < SignalsLevel_5.Length; i++)
		{
			Material[] mats = SignalsLevel_5[i].GetComponent<Renderer>().materials;

			mats[1] = SignalMatOff;
			mats[2] = SignalMatOff;

			SignalsLevel_5[i].GetComponent<Renderer>().materials = mats;
		}
		SignalLightStillBlinkBool = true;

		if (light == 1)
		{
			StartCoroutine(SignalBlink(5, 1, 0.25f));
		}
		else if (light == 2)
		{
			StartCoroutine(SignalBlink(5, 2, 0.5f));
		}
	}

	void LevelPassFailFunc (string what)
	{
		if (what == "pass")
		{
			GameStop = true;
			LevelPassFail = 1;
			// Coins gain the level XP plus 250: XP 600 adds 850 coins.
			PlayerPrefs.SetInt("COINS", (PlayerPrefs.GetInt("COINS") + GameController.XP + 250));
			GameController.XP = 0;

			// The next level unlocks only when the highest unlocked level is played. Each new
			// MAXLEVEL that is a multiple of 3 raises SKILLLEVEL: going from 2 to 3 adds one.
			if (GameController.LEVEL == PlayerPrefs.GetInt("MAXLEVEL"))
			{
				PlayerPrefs.SetInt("MAXLEVEL", (PlayerPrefs.GetInt("MAXLEVEL") + 1));

				if (PlayerPrefs.GetInt("MAXLEVEL") % 3 == 0)
				{
					PlayerPrefs.SetInt("SKILLLEVEL", (PlayerPrefs.GetInt("SKILLLEVEL") + 1));
				}
			}

			PlayerPrefs.Save();

			ShowHideGUI(false);
			BlinkOff();
			StartCoroutine(ShowAdWhenReady());
			StartCoroutine(ShowPanelCO("PanelPass"));
		}
		else if (what == "fail")
		{
			// Collision failure: the panel appears after ShowPanelCO's delay, so the explosion
			// plays first.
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
			// Overrun or timeout failure: the panel shows at once and the train is stopped here,
			// because no collision has done that.
			GameStop = true;
			ShowHideGUI(false);
			ShowHidePanels(true, "PanelFail");
			ExplosionMissionFailedGO.GetComponent<AudioSource>().Play();
			moveRef.ChangeSpeed(0);
			Txt_Speed.text = Math.Round(moveRef.speed * 8, 1) + " Km/h";
			BlinkOff();
			GameController.XP = 0;
			StartCoroutine(ShowAdWhenReady());
		}
		else if (what == "moreStationsRemaining")
		{
			// Pauses speed control through GameStop, awards 350 XP and shows the panel;
			// Btn_MoreStationsRemainingOK_Pressed resumes play.
			GameStop = true;
			ShowHideGUI(false);
			ShowHidePanels(true, "PanelMoreStations");
			GameController.XP += 350;
			XPGainTransition(350);
			Txt_XP.text = GameController.XP.ToString();
			BlinkOff();
		}
	}

	IEnumerator ShowPanelCO(string panel)
	{
		// The total delay in scaled time is 1.76 s for the fail panel and 0.51 s for the pass
		// panel; any other name shows nothing.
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

	void ShowHideGUI(bool what)
	{
		// All seven in-game controls are shown or hidden together.
		if (!what) // Hide
		{
			Slider.SetActive(false);
			Slider2.SetActive(false);
			HornGOGO.SetActive(false);
			BellGOGO.SetActive(false);
			BrakeGOGO.SetActive(false);
			PauseGOGO.SetActive(false);
			CameraChangeGOGO.SetActive(false);
		}
		else // Show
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

	void ShowHidePanels(bool what)
	{
		// Hides all four result and pause panels.
		PanelFail.SetActive(false);
		PanelPass.SetActive(false);
		PanelPause.SetActive(false);
		PanelMoreStations.SetActive(false);
	}

	void ShowHidePanels(bool what, string panel)
	{
		// Shows or hides one panel by name; names other than the four listed do nothing. Hiding
		// PanelMoreStations also brings the controls back.
		if (what) //Show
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
		else //Hide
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

	public void Blink(string BlinkWhat)
	{
		StartCoroutine(BlinkCO(BlinkWhat));
	}

	IEnumerator BlinkCO(string BlinkWhat)
	{
		// Each step toggles the shared phase, waits 0.25 s, then shows or hides the named button's
		// child highlight, but only while that button's prompt flag is still set.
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

		// The chain continues while any of the three prompt flags is set, so one button's chain
		// keeps running while another prompt is armed.
		if (BellForMoneyDone || HornForMoneyDone || BlinkBrakeBoolOnOff)
		{
			StartCoroutine(BlinkCO(BlinkWhat));
		}
		else
		{
			BlinkBrakeBoolOnOff = false;
		}
	}

	void BlinkOff(string BlinkOffWhatBG)
	{
		// Hides the whole highlight object of one button; its blink chain keeps toggling the child
		// until the prompt flags clear.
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

	void BlinkOff()
	{
		// Hides all three highlights and clears the brake flag. Horn and bell chains end once
		// their reward flags are false.
		BlinkBell.SetActive(false);
		BlinkHorn.SetActive(false);
		BlinkBrake.SetActive(false);
		BlinkBrakeBoolOnOff = false;
	}

	void BlinkBGOn(string BlinkWhatBG)
	{
		// Shows the highlight background, then starts the child blinking.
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

//--------GUI--------
	public void Btn_RestartLevel_Pressed()
	{
		ButtonClickAudioGO.GetComponent<AudioSource>().Play();
		// Reloads the level scene by name through the older Application.LoadLevel API.
		Application.LoadLevel("scene_001");
	}

	public void Btn_MoreStationsRemainingOK_Pressed()
	{
		ShowHideGUI(true);
		// Clearing GameStop lets throttle changes move the train again.
		GameStop = false;
		ButtonClickAudioGO.GetComponent<AudioSource>().Play();
		PanelMoreStations.SetActive(false);
	}

	public void Btn_Pause_Pressed()
	{
		ShowHideGUI(false);
		ButtonClickAudioGO.GetComponent<AudioSource>().Play();
		// GameObject.Find searches by name on each press. A timeScale of 0 freezes every scaled
		// WaitForSeconds (countdown, speed steps, blinking), while ShowAdWhenReady waits in
		// realtime.
		GameObject.Find("TrainMoving").GetComponent<AudioSource>().Stop(); 
		Time.timeScale = 0;
		ShowHidePanels(true, "PanelPause");
		StartCoroutine(ShowAdWhenReady());
	}

	public void Btn_ChangeCamera_Pressed()
	{
		ButtonClickAudioGO.GetComponent<AudioSource>().Play();

		// Each press applies the preset for the current index, then advances it, wrapping from 3
		// back to 1. Positions and rotations are local to the camera's parent.
		if (TrainCameraCurrentPosition == 1)
		{
			CameraMain.transform.localPosition = new Vector3 (-1.75f, 3.13f, -4.54f);
			CameraMain.transform.localRotation = Quaternion.Euler (0, 5, 0);
		}
		else if (TrainCameraCurrentPosition == 2) 
		{
			CameraMain.transform.localPosition = new Vector3 (0, 2.5f, 2.3f);
			CameraMain.transform.localRotation = Quaternion.Euler (0, 0, 0); 
		}
		else if (TrainCameraCurrentPosition == 3)
		{
			CameraMain.transform.localPosition = new Vector3 (0, 4.33f, -5.25f);
			CameraMain.transform.localRotation = Quaternion.Euler (15, 0, 0);
		}

		TrainCameraCurrentPosition++;
		if (TrainCameraCurrentPosition == 4)
		{
			TrainCameraCurrentPosition = 1;
		}
	}

	public void Btn_Continue_Pressed()
	{
		ShowHideGUI(true);
		ButtonClickAudioGO.GetComponent<AudioSource>().Play();
		// The movement sound restarts only if the train is moving faster than 1.
		if (moveRef.speed > 1) 
		{
			GameObject.Find("TrainMoving").GetComponent<AudioSource>().Play();
		}
		Time.timeScale = 1;
		ShowHidePanels (false, "PanelPause");
	}

	public void Btn_MainMenu_Pressed()
	{
		ButtonClickAudioGO.GetComponent<AudioSource>().Play();
		Application.LoadLevel("MainMenu");
	}

	public void Btn_ContinueNextLevel_Pressed()
	{
		ButtonClickAudioGO.GetComponent<AudioSource>().Play();

		// Level 1 goes to 2 and level 5 goes to 6, and both load "scene_002". Setting LEVEL to 2
		// keeps the second check from also firing.
		if (GameController.LEVEL == 1)
		{
			GameController.LEVEL = 2;
			Application.LoadLevel("scene_002");
		}
		if (GameController.LEVEL == 5)
		{
			GameController.LEVEL = 6;
			Application.LoadLevel("scene_002");
		}

		PlayerPrefs.Save();
	}

	public void Btn_SkipInitialCameraMovement_Pressed()
	{
		ButtonClickAudioGO.GetComponent<AudioSource>().Play();
		// Jumps straight to StartProgress 4: turns off all eight intro cameras, enables the main
		// camera and starts the countdown if it is not running.
		ShowHideGUI(true);

		if (!CountDownTimerBool)
		{
			StartCoroutine(CountDownTimerCO());
		}
		StartCamera1.SetActive(false);
		StartCamera2.SetActive(false);
		StartCamera3.SetActive(false);
		StartCamera4.SetActive(false);

		StartCamera1_5.SetActive(false);
		StartCamera2_5.SetActive(false);
		StartCamera3_5.SetActive(false);
		StartCamera4_5.SetActive(false);

		Btn_SkipInitialCameraMovementGO.SetActive(false);
		StartProgress = 4;
		TrainStop = false;
		CameraMain.SetActive(true);
	}

	IEnumerator CountDownTimerCO()
	{
		if (!CountDownTimerBool)
		{
			CountDownTimerBool = true;
		}
		// Decrements before waiting, so with TimeLeft at 1 the display shows 0, the wait runs,
		// then "fail1" fires and no further tick is scheduled.
		TimeLeft--;

		Txt_Time.text = TimeLeft.ToString();
		yield return new WaitForSeconds(1);
		// Stops ticking once the level has passed or failed by collision.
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
//--------XPGainTransition--------
	void XPGainTransition(int xp)
	{
		// Resets the label to its start point at 1.5 scale before animating.
		Txt_XPTransition.text = "+" + xp.ToString();
		Txt_XPTransition.transform.localPosition = new Vector3(-310, -50, 0);
		Txt_XPTransition.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
		StartCoroutine(XPGainTransitionCO(xp));
	}

	IEnumerator XPGainTransitionCO(int xp)
	{
		// Every 0.0125 s the label moves 3.5 right and shrinks 0.02 in x and y. From -310 it takes
		// 46 steps to reach -150, ending near 0.58 scale.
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
		// The y position stays at -50, so the label is then parked at x 300 with its scale reset
		// to 1.
		if (Txt_XPTransition.transform.localPosition.y >= -150)
		{
			Txt_XPTransition.transform.localPosition = new Vector3(300, -50, 0);
			Txt_XPTransition.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		}
	}

//--------Advertisement--------
	IEnumerator ShowAdWhenReady(){
		// Waits in realtime so the ad still appears while timeScale is 0, then polls each frame
		// until an ad is ready.
		yield return new WaitForSecondsRealtime(1f);
		while (!Advertisement.isReady())
		{
			yield return null;
		}
		Advertisement.Show();
	}
}
