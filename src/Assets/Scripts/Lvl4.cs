/*
 * Runs one train-driving scene shared by levels 4, 7, 9 and 11. Start picks the engine look from
 * the saved train choice, leaves only the current level's props active and begins the intro camera
 * chain. The numbered Event handlers react to the route the main train is on: they switch branches
 * by the second slider, open horn, bell and brake prompts, launch and stop other trains, and mark
 * station stops. Throttle and brake run as coroutines that step moveRef.speed every 0.25 s, while
 * Update settles each halt after a stop marker. Shared flags (StartProgress, TrainStop, GameStop
 * and the prompt flags) link these parts, and LevelPassFailFunc ends or pauses the run.
 */
using UnityEngine;
using System.Collections;
using SWS;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;

public class Lvl4 : MonoBehaviour {

	//Waypoints For Main Train Camera
	public splineMove moveRef;
	//Waypoints For 2nd Train
	public splineMove moveRef2;
	/// <summary>
	/// Movers of the other trains; all four are stopped together when the main train hits a train.
	/// </summary>
	public splineMove moveRef3;
	public splineMove moveRef4;
	public splineMove moveRef5;

	/// <summary>
	/// Start switches on one engine model, chosen by the saved SelectedTrain value; TrainEngine2's
	/// renderer sits on its first child, not on the object itself.
	/// </summary>
	public GameObject TrainEngine1;
	public GameObject TrainEngine2;
	public GameObject TrainEngine3;
	/// <summary>
	/// Start recolours only entries 0 and 1, so this needs at least two boggies; TrainMats is read
	/// up to index 8 and BoggyMats up to index 6.
	/// </summary>
	public GameObject[] TrainBoggies;
	public Material[] TrainMats;
	public Material[] BoggyMats;
	
	//Waypoints For Start Camera Moves 1,2,3,4
	public splineMove moveRefStartCamera1;
	public splineMove moveRefStartCamera2;
	public splineMove moveRefStartCamera3;
	public splineMove moveRefStartCamera4;
	
	//Waypoints For Start Camera Moves 1,2,3,4 Level 11
	public splineMove moveRefStartCamera1_11;
	public splineMove moveRefStartCamera2_11;
	public splineMove moveRefStartCamera3_11;
	public splineMove moveRefStartCamera4_11;

	//Waypoints For Start Camera Moves 1,2,3,4 Level 7
	public splineMove moveRefStartCamera1_7;
	public splineMove moveRefStartCamera2_7;
	public splineMove moveRefStartCamera3_7;
	public splineMove moveRefStartCamera4_7;
	
	/// <summary>
	/// Other trains, switched on by route events; their AudioSources are played when they are
	/// launched and stopped when they arrive or crash.
	/// </summary>
	public GameObject Train2;
	public GameObject Train3;
	public GameObject Train4, Train5;
	public GameObject CameraMain;
	public GameObject StartCamera1, StartCamera2;
	public GameObject StartCamera3, StartCamera4;
	public GameObject StartCamera1_11, StartCamera2_11;
	public GameObject StartCamera3_11, StartCamera4_11;
	public GameObject StartCamera1_7, StartCamera2_7;
	public GameObject StartCamera3_7, StartCamera4_7;
	
	//Audience Levels
	public GameObject[] Audience_Lvl4;
	public GameObject[] Audience_Lvl7;
	public GameObject[] Audience_Lvl9;
	public GameObject[] Audience_Lvl11;
	
	public GameObject Btn_SkipInitialCameraMovementGO;
	public GameObject ButtonClickAudioGO;
	/// <summary>
	/// Slider is the throttle, which the brake button sets to 0; Slider2 picks branches, and the
	/// Event handlers read it only as above 1 or below 1.
	/// </summary>
	public GameObject Slider, Slider2;
	public GameObject HornGO, BellGO, BrakeGO, ExplosionGO, ExplosionMissionFailedGO;
	/// <summary>
	/// The GOGO objects are the driving buttons that ShowHideGUI shows or hides as a group.
	/// </summary>
	public GameObject PauseGOGO, CameraChangeGOGO, HornGOGO, BellGOGO, BrakeGOGO;
	public GameObject PanelPause, PanelFail, PanelPass, PanelMoreStations;
	/// <summary>
	/// Prompt backgrounds; BlinkCO flashes each one's first child while that prompt's flag is set.
	/// </summary>
	public GameObject BlinkBell, BlinkHorn, BlinkBrake;
	/// <summary>
	/// True while the brake prompt should flash; set at a brake marker and cleared by BlinkOff() or
	/// by BlinkCO once no prompt flag is set.
	/// </summary>
	private bool BlinkBrakeBoolOnOff = false; 
	
	/// <summary>
	/// Blink phase: SignalBlink flips it each tick, turning the lamps off when it was false and
	/// lighting them when it was true.
	/// </summary>
	private bool SignalLightBool = true;
	/// <summary>
	/// While true, SignalBlink keeps rescheduling itself; setting it false ends the running chain
	/// at its next tick.
	/// </summary>
	private bool SignalLightStillBlinkBool = true;
	//Train Stop Dummy Objects
	public GameObject[] TrainStopDummy;
	
	//Explosion Particle System Objects
	public GameObject ExplosionPSGO0, ExplosionPSGO1, ExplosionPSGO2;
	
	//Paths  
	public string pathNamea;
	public string pathNameb;
	public string pathNamec;
	public string pathNamed;
	public string pathNamee;
	public string pathNamef;
	public string pathNameg;
	public string pathNameh;
	public string pathNamei;
	public string pathNamej;
	public string pathNamek;
	public string pathNamel;
	public string pathNamem;
	public string pathNamen;
	public string pathNameo;
	public string pathNamep;
	public string pathNameq;
	public string pathNamer;
	public string pathNames;
	public string pathNamet;
	public string pathNameu;
	public string pathNamev;
	public string pathNamew;
	public string pathNamex;
	public string pathNameTrain2;
	public string pathNameTrain3;
	public string pathNameTrain4;
	public string pathNameTrain5;

	//Start Camera Paths
	public string pathStartCamera1;
	public string pathStartCamera2;
	public string pathStartCamera3;
	public string pathStartCamera4;

	//Start Camera Paths Level 11
	public string pathStartCamera1_11;
	public string pathStartCamera2_11;
	public string pathStartCamera3_11;
	public string pathStartCamera4_11;

	//Start Camera Paths Level 7
	public string pathStartCamera1_7;
	public string pathStartCamera2_7;
	public string pathStartCamera3_7;
	public string pathStartCamera4_7;
	
	//Path Manager For Main train
	public PathManager pathContainer1;
	public PathManager pathContainer2;
	public PathManager pathContainer3;
	public PathManager pathContainer4;
	//Path Manager For Other Trains
	public PathManager pathContainerTrain2;
	public PathManager pathContainerTrain3;
	public PathManager pathContainerTrain4;
	public PathManager pathContainerTrain5;
	//Path Manager Start Cameras
	public PathManager pathContainerStartCamera1;
	public PathManager pathContainerStartCamera2;
	public PathManager pathContainerStartCamera3;
	public PathManager pathContainerStartCamera4;
	//Path Manager Start Cameras Level 11
	public PathManager pathContainerStartCamera1_11;
	public PathManager pathContainerStartCamera2_11;
	public PathManager pathContainerStartCamera3_11;
	public PathManager pathContainerStartCamera4_11;
	//Path Manager Start Cameras Level 7
	public PathManager pathContainerStartCamera1_7;
	public PathManager pathContainerStartCamera2_7;
	public PathManager pathContainerStartCamera3_7;
	public PathManager pathContainerStartCamera4_7;
	/// <summary>
	/// Open reward windows: set when a horn or bell marker is passed, cleared by a paying button
	/// press or by a later marker.
	/// </summary>
	private bool HornForMoneyDone = false;
	private bool BellForMoneyDone = false;
	/// <summary>
	/// Set when the train passes a station marker, where StationsLeft is also counted down. Update
	/// clears it once the train halts. A later fail marker ends the level if it is still set.
	/// </summary>
	private bool TrainStop = false;
	/// <summary>
	/// 0 while playing, 1 after a pass, 2 after a crash; any nonzero value ends the countdown
	/// chain.
	/// </summary>
	private int LevelPassFail;
	/// <summary>
	/// Intro camera stage from 0 to 4. At 4 the player drives, and the brake and stop markers are
	/// ignored before then.
	/// </summary>
	int StartProgress = 0;
	//Signboards
	public GameObject[] SignBoardTurnsLevel_4;
	public GameObject[] SignBoardTurnsLevel_7;
	public GameObject[] SignBoardTurnsLevel_9;
	public GameObject[] SignBoardTurnsLevel_11;
	public GameObject[] SignBoardStopLevel_4;
	public GameObject[] SignBoardStopLevel_7;
	public GameObject[] SignBoardStopLevel_9;
	public GameObject[] SignBoardStopLevel_11;
	//Level Obstacles
	public GameObject[] ObstaclesLevel_4;
	public GameObject[] ObstaclesLevel_7;
	public GameObject[] ObstaclesLevel_9;
	public GameObject[] ObstaclesLevel_11;
	//Level Signals
	public GameObject[] SignalsLevel_4;
	public GameObject[] SignalsLevel_7;
	public GameObject[] SignalsLevel_9;
	public GameObject[] SignalsLevel_11;
	public Material SignalMatRed, SignalMatGreen, SignalMatOff;

	/// <summary>
	/// Stations still to serve; Update passes the level when a halt happens with this at 0.
	/// </summary>
	int StationsLeft;
	/// <summary>
	/// Set once the first Obstacle or 2ndTrains hit is handled, so later hits are ignored.
	/// </summary>
	bool CollisionDone = false;
	/// <summary>
	/// Shared by every BlinkCO chain; each chain flips it before choosing on or off.
	/// </summary>
	bool FlipFlop = true;
	/// <summary>
	/// Seconds left on the level clock; the first countdown tick shows 239.
	/// </summary>
	private int TimeLeft = 240;
	/// <summary>
	/// Set by the first CountDownTimerCO run so the intro end and the skip button cannot start a
	/// second clock.
	/// </summary>
	bool CountDownTimerBool = false;
	public Text Txt_XPTransition, Txt_XP, Txt_Time, Txt_Speed;
	/// <summary>
	/// Which of the three seat poses Btn_ChangeCamera_Pressed applies next, from 1 to 3.
	/// </summary>
	int TrainCameraCurrentPosition = 1;

	/// <summary>
	/// Runs once at scene start: requests an ad, hides the controls and every panel, styles the
	/// chosen train, then sets up the current level.
	/// </summary>
	void Start() {
		// The second argument turns test mode off; initialising here comes before any
		// ShowAdWhenReady call.
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		StartCoroutine(ShowAdWhenReady());
		// Controls stay hidden until the intro camera chain ends or is skipped.
		ShowHideGUI (false);
		ShowHidePanels (false);
		StartProgress = 0;

		// Seven looks: types 1, 5 and 6 reuse TrainEngine1 with two material slots; types 2, 4 and
		// 7 reuse TrainEngine2 with one slot on its first child; type 3 keeps TrainEngine3's own
		// materials. A value matching none leaves every engine inactive.
		if (PlayerPrefs.GetInt("SelectedTrain") == (int)Globals.TrainType.TrainType1) {
			TrainEngine1.SetActive(true);
			// The materials array is copied out, edited and assigned back, because editing the
			// returned array alone does not change the renderer.
			Material[] TrainEngineMats = TrainEngine1.GetComponent<Renderer>().materials;
			TrainEngineMats[0] = TrainMats[0];
			TrainEngineMats[1] = TrainMats[1];
			TrainEngine1.GetComponent<Renderer>().materials = TrainEngineMats;
			for (int i = 0; i < 2; i ++) {
				TrainBoggies[i].GetComponent<Renderer>().material = BoggyMats[0];
			}
		}
		 else if  (PlayerPrefs.GetInt("SelectedTrain") == (int)Globals.TrainType.TrainType2) {
			TrainEngine2.SetActive(true);
			Material[] TrainEngineMats = TrainEngine2.transform.GetChild(0).gameObject.GetComponent<Renderer>().materials;
			TrainEngineMats[0] = TrainMats[6];
			TrainEngine2.transform.GetChild(0).gameObject.GetComponent<Renderer>().materials = TrainEngineMats;
			for (int i = 0; i < 2; i ++) {
				TrainBoggies[i].GetComponent<Renderer>().material = BoggyMats[1];
			}
		}
		else if  (PlayerPrefs.GetInt("SelectedTrain") == (int)Globals.TrainType.TrainType3) {
			TrainEngine3.SetActive(true);
			for (int i = 0; i < 2; i ++) {
				TrainBoggies[i].GetComponent<Renderer>().material = BoggyMats[2];
			}
		}
		else if (PlayerPrefs.GetInt("SelectedTrain") == (int)Globals.TrainType.TrainType4) {
			TrainEngine2.SetActive(true);
			Material[] TrainEngineMats = TrainEngine2.transform.GetChild(0).gameObject.GetComponent<Renderer>().materials;
			TrainEngineMats[0] = TrainMats[7];
			TrainEngine2.transform.GetChild(0).gameObject.GetComponent<Renderer>().materials = TrainEngineMats;
			for (int i = 0; i < 2; i ++) {
				TrainBoggies[i].GetComponent<Renderer>().material = BoggyMats[3];
			}
		}
		else if  (PlayerPrefs.GetInt("SelectedTrain") == (int)Globals.TrainType.TrainType5) {
			TrainEngine1.SetActive(true);
			Material[] TrainEngineMats = TrainEngine1.GetComponent<Renderer>().materials;
			TrainEngineMats[0] = TrainMats[2];
			TrainEngineMats[1] = TrainMats[3];
			TrainEngine1.GetComponent<Renderer>().materials = TrainEngineMats;
			for (int i = 0; i < 2; i ++) {
				TrainBoggies[i].GetComponent<Renderer>().material = BoggyMats[4];
			}
		}
		else if (PlayerPrefs.GetInt("SelectedTrain") == (int)Globals.TrainType.TrainType6) {
			TrainEngine1.SetActive(true);
			Material[] TrainEngineMats = TrainEngine1.GetComponent<Renderer>().materials;
			TrainEngineMats[0] = TrainMats[4];
			TrainEngineMats[1] = TrainMats[5];
			TrainEngine1.GetComponent<Renderer>().materials = TrainEngineMats;
			for (int i = 0; i < 2; i ++) {
				TrainBoggies[i].GetComponent<Renderer>().material = BoggyMats[5];
			}
		}
		else if (PlayerPrefs.GetInt("SelectedTrain") == (int)Globals.TrainType.TrainType7) {
			TrainEngine2.SetActive(true);
			Material[] TrainEngineMats = TrainEngine2.transform.GetChild(0).gameObject.GetComponent<Renderer>().materials;
			TrainEngineMats[0] = TrainMats[8];
			TrainEngine2.transform.GetChild(0).gameObject.GetComponent<Renderer>().materials = TrainEngineMats;
			for (int i = 0; i < 2; i ++) {
				TrainBoggies[i].GetComponent<Renderer>().material = BoggyMats[6];
			}
		}

		// Each case points moveRef at its route, hides the other three levels' signboards,
		// obstacles, signals and audience, and starts slow green blinking. A level outside 4, 7, 9
		// and 11 leaves every set active and StationsLeft at 0.
		switch (GameController.LEVEL) {
		case 4:
			moveRef.pathContainer = pathContainer1;
			for (int i = 0; i < SignBoardTurnsLevel_7.Length; i ++) {
				SignBoardTurnsLevel_7[i].SetActive(false);
			}
			for (int i = 0; i < SignBoardStopLevel_7.Length; i ++) {
				SignBoardStopLevel_7[i].SetActive(false);
			}
			for (int i = 0; i < ObstaclesLevel_7.Length; i ++) {
				ObstaclesLevel_7[i].SetActive(false);
			}
			for (int i = 0; i < SignalsLevel_7.Length; i ++) {
				SignalsLevel_7[i].SetActive(false);
			}
			for (int i = 0; i < Audience_Lvl7.Length; i ++) {
				Audience_Lvl7[i].SetActive(false);
			}			
			for (int i = 0; i < SignBoardTurnsLevel_9.Length; i ++) {
				SignBoardTurnsLevel_9[i].SetActive(false);
			}
			for (int i = 0; i < SignBoardStopLevel_9.Length; i ++) {
				SignBoardStopLevel_9[i].SetActive(false);
			}
			for (int i = 0; i < ObstaclesLevel_9.Length; i ++) {
				ObstaclesLevel_9[i].SetActive(false);
			}
			for (int i = 0; i < SignalsLevel_9.Length; i ++) {
				SignalsLevel_9[i].SetActive(false);
			}
			for (int i = 0; i < Audience_Lvl9.Length; i ++) {
				Audience_Lvl9[i].SetActive(false);
			}		
			for (int i = 0; i < SignBoardTurnsLevel_11.Length; i ++) {
				SignBoardTurnsLevel_11[i].SetActive(false);
			}
			for (int i = 0; i < SignBoardStopLevel_11.Length; i ++) {
				SignBoardStopLevel_11[i].SetActive(false);
			}
			for (int i = 0; i < ObstaclesLevel_11.Length; i ++) {
				ObstaclesLevel_11[i].SetActive(false);
			}
			for (int i = 0; i < SignalsLevel_11.Length; i ++) {
				SignalsLevel_11[i].SetActive(false);
			}
			for (int i = 0; i < Audience_Lvl11.Length; i ++) {
				Audience_Lvl11[i].SetActive(false);
			}		
			TrainStopDummy[4].SetActive(false);
			StartCoroutine(SignalBlink(4, 2, 0.5f));
			StartCamera1.SetActive(true);
			// Two stations here: the first halt shows the more-stations panel and the second
			// passes the level.
			StationsLeft = 2;
			break;
		case 7:
			moveRef.pathContainer = pathContainer4;
			for (int i = 0; i < SignBoardTurnsLevel_4.Length; i ++) {
				SignBoardTurnsLevel_4[i].SetActive(false);
			}
			for (int i = 0; i < SignBoardStopLevel_4.Length; i ++) {
				SignBoardStopLevel_4[i].SetActive(false);
			}
			for (int i = 0; i < ObstaclesLevel_4.Length; i ++) {
				ObstaclesLevel_4[i].SetActive(false);
			}
			for (int i = 0; i < SignalsLevel_4.Length; i ++) {
				SignalsLevel_4[i].SetActive(false);
			}
			for (int i = 0; i < Audience_Lvl4.Length; i ++) {
				Audience_Lvl4[i].SetActive(false);
			}			
			for (int i = 0; i < SignBoardTurnsLevel_9.Length; i ++) {
				SignBoardTurnsLevel_9[i].SetActive(false);
			}
			for (int i = 0; i < SignBoardStopLevel_9.Length; i ++) {
				SignBoardStopLevel_9[i].SetActive(false);
			}
			for (int i = 0; i < ObstaclesLevel_9.Length; i ++) {
				ObstaclesLevel_9[i].SetActive(false);
			}
			for (int i = 0; i < SignalsLevel_9.Length; i ++) {
				SignalsLevel_9[i].SetActive(false);
			}
			for (int i = 0; i < Audience_Lvl9.Length; i ++) {
				Audience_Lvl9[i].SetActive(false);
			}						
			for (int i = 0; i < SignBoardTurnsLevel_11.Length; i ++) {
				SignBoardTurnsLevel_11[i].SetActive(false);
			}
			for (int i = 0; i < SignBoardStopLevel_11.Length; i ++) {
				SignBoardStopLevel_11[i].SetActive(false);
			}
			for (int i = 0; i < ObstaclesLevel_11.Length; i ++) {
				ObstaclesLevel_11[i].SetActive(false);
			}
			for (int i = 0; i < SignalsLevel_11.Length; i ++) {
				SignalsLevel_11[i].SetActive(false);
			}
			for (int i = 0; i < Audience_Lvl11.Length; i ++) {
				Audience_Lvl11[i].SetActive(false);
			}						
			TrainStopDummy[2].SetActive(false);
			StartCoroutine(SignalBlink(7, 2, 0.5f));
			StartCamera1_7.SetActive(true);
			StationsLeft = 1;
			break;
		case 9:
			// Level 9 also runs Train2 on its own route and reuses the level-4 start cameras.
			moveRef.pathContainer = pathContainer2;
			Train2.SetActive (true);
			moveRef2.pathContainer = pathContainerTrain2;
			for (int i = 0; i < SignBoardTurnsLevel_4.Length; i ++) {
				SignBoardTurnsLevel_4[i].SetActive(false);
			}
			for (int i = 0; i < SignBoardStopLevel_4.Length; i ++) {
				SignBoardStopLevel_4[i].SetActive(false);
			}
			for (int i = 0; i < ObstaclesLevel_4.Length; i ++) {
				ObstaclesLevel_4[i].SetActive(false);
			}
			for (int i = 0; i < SignalsLevel_4.Length; i ++) {
				SignalsLevel_4[i].SetActive(false);
			}
			for (int i = 0; i < Audience_Lvl4.Length; i ++) {
				Audience_Lvl4[i].SetActive(false);
			}			
			for (int i = 0; i < SignBoardTurnsLevel_7.Length; i ++) {
				SignBoardTurnsLevel_7[i].SetActive(false);
			}
			for (int i = 0; i < SignBoardStopLevel_7.Length; i ++) {
				SignBoardStopLevel_7[i].SetActive(false);
			}
			for (int i = 0; i < ObstaclesLevel_7.Length; i ++) {
				ObstaclesLevel_7[i].SetActive(false);
			}
			for (int i = 0; i < SignalsLevel_7.Length; i ++) {
				SignalsLevel_7[i].SetActive(false);
			}
			for (int i = 0; i < Audience_Lvl7.Length; i ++) {
				Audience_Lvl7[i].SetActive(false);
			}						
			for (int i = 0; i < SignBoardTurnsLevel_11.Length; i ++) {
				SignBoardTurnsLevel_11[i].SetActive(false);
			}
			for (int i = 0; i < SignBoardStopLevel_11.Length; i ++) {
				SignBoardStopLevel_11[i].SetActive(false);
			}
			for (int i = 0; i < ObstaclesLevel_11.Length; i ++) {
				ObstaclesLevel_11[i].SetActive(false);
			}
			for (int i = 0; i < SignalsLevel_11.Length; i ++) {
				SignalsLevel_11[i].SetActive(false);
			}
			for (int i = 0; i < Audience_Lvl11.Length; i ++) {
				Audience_Lvl11[i].SetActive(false);
			}						
			TrainStopDummy[4].SetActive(false);
			StartCoroutine(SignalBlink(9, 2, 0.5f));
			StartCamera1.SetActive(true);
			StationsLeft = 1;
			break;
		case 11:
			moveRef.pathContainer = pathContainer3;
			for (int i = 0; i < SignBoardTurnsLevel_4.Length; i ++) {
				SignBoardTurnsLevel_4[i].SetActive(false);
			}
			for (int i = 0; i < SignBoardStopLevel_4.Length; i ++) {
				SignBoardStopLevel_4[i].SetActive(false);
			}
			for (int i = 0; i < ObstaclesLevel_4.Length; i ++) {
				ObstaclesLevel_4[i].SetActive(false);
			}
			for (int i = 0; i < SignalsLevel_4.Length; i ++) {
				SignalsLevel_4[i].SetActive(false);
			}
			for (int i = 0; i < Audience_Lvl4.Length; i ++) {
				Audience_Lvl4[i].SetActive(false);
			}			
			for (int i = 0; i < SignBoardTurnsLevel_7.Length; i ++) {
				SignBoardTurnsLevel_7[i].SetActive(false);
			}
			for (int i = 0; i < SignBoardStopLevel_7.Length; i ++) {
				SignBoardStopLevel_7[i].SetActive(false);
			}
			for (int i = 0; i < ObstaclesLevel_7.Length; i ++) {
				ObstaclesLevel_7[i].SetActive(false);
			}
			for (int i = 0; i < SignalsLevel_7.Length; i ++) {
				SignalsLevel_7[i].SetActive(false);
			}
			for (int i = 0; i < Audience_Lvl7.Length; i ++) {
				Audience_Lvl7[i].SetActive(false);
			}						
			for (int i = 0; i < SignBoardTurnsLevel_9.Length; i ++) {
				SignBoardTurnsLevel_9[i].SetActive(false);
			}
			for (int i = 0; i < SignBoardStopLevel_9.Length; i ++) {
				SignBoardStopLevel_9[i].SetActive(false);
			}
			for (int i = 0; i < ObstaclesLevel_9.Length; i ++) {
				ObstaclesLevel_9[i].SetActive(false);
			}
			for (int i = 0; i < SignalsLevel_9.Length; i ++) {
				SignalsLevel_9[i].SetActive(false);
			}
			for (int i = 0; i < Audience_Lvl9.Length; i ++) {
				Audience_Lvl9[i].SetActive(false);
			}						
			TrainStopDummy[0].SetActive(false);
			StartCoroutine(SignalBlink(11, 2, 0.5f));
			StartCamera1_11.SetActive(true);
			StationsLeft = 2;
			break;
		default:
			break;
		}
	}
	
	void Update() {
		// Copies the main train's speed into GameController.moveRefSpeed every frame.
		GameController.moveRefSpeed = moveRef.speed;
		// A stop marker has set TrainStop, and the halt counts once speed drops below 0.15.
		// Example with two stations: the first marker makes StationsLeft 1, so the halt shows the
		// more-stations panel; the second makes it 0, so the halt passes the level.
		if (TrainStop == true && moveRef.speed < 0.15f) {
			if (StationsLeft < 1) {
				LevelPassFailFunc("pass");
			}
			else if (StationsLeft > 0) {
				LevelPassFailFunc("moreStationsRemaining");
			}
			// Clearing TrainStop here stops the later fail marker from ending the level.
			TrainStop = false;
			BlinkOff("Brake");
		}
	}
	
	/// <summary>
	/// Handles only the first hit with an object tagged Obstacle or 2ndTrains; a hit with any other
	/// tag leaves CollisionDone false.
	/// </summary>
	void OnCollisionEnter(Collision col) {
		if (CollisionDone == false) {
			if (col.gameObject.tag == "Obstacle") {
				// Restores normal time so the explosion and the delayed fail panel play even when
				// the game was paused.
				Time.timeScale = 1;
				GameStop = true;
				moveRef.ChangeSpeed (0);
				Txt_Speed.text = Math.Round(moveRef.speed * 10f , 1).ToString() + " Km/h";
				ExplosionPSGO0.SetActive(true);
				ExplosionPSGO1.SetActive(true);
				ExplosionPSGO2.SetActive(true);
				ExplosionGO.GetComponent<AudioSource>().Play();
				LevelPassFailFunc("fail");
			}
	
			// A hit with another train also halts all four other trains and silences them.
			if (col.gameObject.tag == "2ndTrains") {
				Time.timeScale = 1;
				GameStop = true;
				moveRef.ChangeSpeed(0);
				Txt_Speed.text = Math.Round(moveRef.speed * 10f , 1).ToString() + " Km/h";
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
			
			CollisionDone = col.gameObject.tag == "Obstacle" || col.gameObject.tag == "2ndTrains";
		}
	}
	
	//If pressed on, this function is called.
	public void Btn_Break_Pressed() {
		// Setting the throttle to 0 matters: BrakePressedCO keeps stepping down only while this
		// slider stays at 0.
		Slider.GetComponent<Slider>().value = 0;
		// Only one braking chain runs at a time; ChangeSpeed clears the flag again.
		if (BrakeAlreadyApplied == false) {
			BrakeAlreadyApplied = true;
			StartCoroutine(BrakePressedCO ());
		}
		Txt_Speed.text = Math.Round(moveRef.speed * 10f , 1).ToString() + " Km/h";
		BrakeGO.GetComponent<AudioSource>().Play();
	}
	
	public void Btn_Horn_Pressed() {
		HornGO.GetComponent<AudioSource>().Play();
		// Pays only inside a window that a horn marker opened; outside it the button just plays
		// the sound.
		if (HornForMoneyDone == true) {
			HornForMoneyDone = false;
			BlinkOff("Horn");
			GameController.XP += 250;
			XPGainTransition(250);
			Txt_XP.text = GameController.XP.ToString();
		}
	}

	public void Btn_Bell_Pressed() {
		BellGO.GetComponent<AudioSource>().Play();
		// Same rule as the horn, but the bell pays 500 XP instead of 250.
		if (BellForMoneyDone == true)	{
			BellForMoneyDone = false;
			BlinkOff("Bell");
			GameController.XP += 500;
			XPGainTransition(500);
			Txt_XP.text = GameController.XP.ToString();
		}
	}

	//Function to speed up or down train
	public void ChangeSpeed(float Speed) {
		//Reset Break
		WantedSpeed =(float) Math.Round(Speed,1);
		// WantedSpeed is recorded before the chain starts, so any older ChangeSpeedCO chain finds
		// its own target stale and stops. Clearing BrakeAlreadyApplied lets the brake button start
		// braking again.
		BrakeAlreadyApplied = false;
		StartCoroutine(ChangeSpeedCO(WantedSpeed));
	}
	
	/// <summary>
	/// Shared by both speed coroutines: SpeedGap is the distance left, SpeedStep the change per
	/// 0.25 s tick, WantedSpeed the latest throttle target.
	/// </summary>
	private float SpeedGap, SpeedStep, WantedSpeed;
	/// <summary>
	/// True after a level result or while the more-stations panel is up; ChangeSpeedCO does nothing
	/// while it holds.
	/// </summary>
	private bool GameStop = false;
	/// <summary>
	/// Moves moveRef.speed one step toward the target each 0.25 s by starting a fresh copy of
	/// itself. It stops once within 0.8 of the target.
	/// </summary>
	IEnumerator ChangeSpeedCO(float LocalWantedSpeed) {
		if (GameStop == false) {
			Txt_Speed.text = Math.Round(moveRef.speed * 10f , 1).ToString() + " Km/h";
			// A newer ChangeSpeed call replaces WantedSpeed, so an older chain fails this check on
			// its next run and ends.
			if (LocalWantedSpeed == WantedSpeed) {
				yield return new WaitForSeconds(0.25f);
				// The step is a fraction of the gap: 1/50 above 10, 1/30 above 5 up to 10, and
				// 1/15 above 0 up to 5, rounded to two decimals. Example: from speed 0 to target
				// 10 the gap is 10, the step 0.33 and the new speed 0.3. The next tick gives gap
				// 9.7, step 0.32 and speed 0.6.
				SpeedGap =(float) Math.Round(LocalWantedSpeed - moveRef.speed,1);
				if (SpeedGap < 0) {
					if (SpeedGap * -1f > 10) {
						SpeedStep =(float) Math.Round(SpeedGap * -1f / 50f,2);
					}
					else if (SpeedGap * -1f > 5 && SpeedGap * -1f <= 10) {
						SpeedStep =(float) Math.Round(SpeedGap * -1f / 30f,2);
					}
					else if (SpeedGap * -1f > 0 && SpeedGap * -1f <= 5) {
						SpeedStep =(float) Math.Round(SpeedGap * -1f / 15f,2);
					}
				}
				else {
					if (SpeedGap >10) {
						SpeedStep =(float) Math.Round(SpeedGap / 50f,2);
					}
					else if (SpeedGap > 5 && SpeedGap <= 10) {
						SpeedStep =(float) Math.Round(SpeedGap / 30f,2);
					}
					else if (SpeedGap > 0 && SpeedGap <= 5) {
						SpeedStep =(float) Math.Round(SpeedGap / 15f,2);
					}	
				}					
				if (SpeedGap < 0) {
					SpeedGap = SpeedGap * -1f;
				}
				if (moveRef.speed > LocalWantedSpeed) {
					moveRef.ChangeSpeed((float) Math.Round(moveRef.speed - SpeedStep,1));
				}
				else {
					moveRef.ChangeSpeed((float) Math.Round(moveRef.speed + SpeedStep,1));
				}		
				SpeedGap = moveRef.speed - LocalWantedSpeed;
				
				if (SpeedGap < 0) {
					SpeedGap = SpeedGap * -1f;
				}
				// More than 0.8 away, the next tick is scheduled. Otherwise the chain ends at the
				// current speed, except that a target of 0 snaps to a full stop.
				if (SpeedGap > 0.8f) {
					StartCoroutine(ChangeSpeedCO(LocalWantedSpeed));
				}
				else if (LocalWantedSpeed == 0) {
					moveRef.ChangeSpeed(0);
					Txt_Speed.text = Math.Round(moveRef.speed * 10f , 1).ToString() + " Km/h";
				}
			}
		}
	}

	private bool BrakeAlreadyApplied = false;
	/// <summary>
	/// Slows the train toward zero in 0.25 s ticks while the throttle slider stays at 0; moving the
	/// slider ends the chain.
	/// </summary>
	IEnumerator BrakePressedCO() {
		Txt_Speed.text = Math.Round(moveRef.speed * 10f , 1).ToString() + " Km/h";
		yield return new WaitForSeconds(0.25f);
		SpeedGap =(float) Math.Round(moveRef.speed, 1);
		
		// Higher speeds brake by smaller fractions: 1/30 above 10, 1/20 above 5, 1/8 above 2 and
		// 1/3 above 0. Example: at 1.5 the step is 0.5, asking for 1.0. Next the step is 0.33,
		// asking for 0.7, which is within 0.8, so the train is set to 0.
		if (SpeedGap > 10) {
			SpeedStep =(float) Math.Round(SpeedGap / 30,2);
		}
		else if (SpeedGap > 5 && SpeedGap <= 10) {
			SpeedStep =(float) Math.Round(SpeedGap / 20,2);
		}
		else if (SpeedGap > 2 && SpeedGap <= 5) {
			SpeedStep =(float) Math.Round(SpeedGap / 8,2);
		}
		else if (SpeedGap > 0 && SpeedGap <= 2) {
			SpeedStep =(float) Math.Round(SpeedGap / 3,2);
		}
		if (moveRef.speed > 0) {
			moveRef.ChangeSpeed((float) Math.Round(moveRef.speed - SpeedStep,1));
		}
		else {
			moveRef.ChangeSpeed((float) Math.Round(moveRef.speed + SpeedStep,1));
		}
			
		SpeedGap = moveRef.speed;
		
		if (SpeedGap > 0.8f && Slider.GetComponent<Slider>().value == 0) {
			StartCoroutine(BrakePressedCO());
		}
		else if (SpeedGap <= 0.8f && Slider.GetComponent<Slider>().value == 0) {
			moveRef.ChangeSpeed(0);
			Txt_Speed.text = Math.Round(moveRef.speed * 8f , 1).ToString() + " Km/h";
		}
	}
	
	//Event 0
	public void Event0() {
		moveRef.moveToPath = true;
		// Event0 to Event9 all switch on the name of the route moveRef now follows, so one event
		// number does different things on different routes; unlisted names do nothing.
		switch (moveRef.pathContainer.name) {
		case "Level4j":
			// Launches Train4 at 6.5 and switches the signals to fast red blinking. Clearing
			// SignalLightStillBlinkBool first lets the running green chain end before
			// ChangeSignalBlink starts the new one.
			Train4.SetActive(true);
			moveRef4.ChangeSpeed(6.5f);
			Train4.GetComponent<AudioSource>().Play();
			HornGO.GetComponent<AudioSource>().Play();
			//Blinking Lights On Off
			SignalLightStillBlinkBool = false;
			StartCoroutine(ChangeSignalBlink(1));
			break;
		case "Level4l":
			// Removes one obstacle on this route and swaps which turn signboard is shown.
			ObstaclesLevel_11[2].SetActive(false);
			
			//Sign Boards Turns
			SignBoardTurnsLevel_11[1].SetActive(false);
			SignBoardTurnsLevel_11[4].SetActive(true);
			break;
		case "Level4q":
			if (BellForMoneyDone == false) {
				Debug.Log ("Ring Bell Now");
				BellForMoneyDone = true;
				BlinkBGOn("Bell");
			}
			break;
		case "Level4s":
			// A later marker closes an unanswered bell window; BlinkOff() hides every prompt.
			if (BellForMoneyDone == true)	{
				BellForMoneyDone = false;
				BlinkOff ();
			}
			break;
		default:
			break;
		}
	}
	
	//Event 1
	public void Event1() {
		moveRef.moveToPath = true;
		switch (moveRef.pathContainer.name) {
		case "Level4a":
			// Slider2 above 1 switches to the branch route; exactly 1 keeps the current route, as
			// in every branch check here.
			if (Slider2.GetComponent<Slider>().value > 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNameb]);
			}
			break;
		case "Level4c":
			if (BellForMoneyDone == true)	{
				BellForMoneyDone = false;
				BlinkOff ();
			}
			break;
		case "Level4u":
			if (Slider2.GetComponent<Slider>().value > 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNamev]);
			}
			break;
		case "Level4f":
			if (BellForMoneyDone == true)	{
				BellForMoneyDone = false;
				BlinkOff ();
			}
			break;
		case "Level4g":
			if (Slider2.GetComponent<Slider>().value > 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNameh]);
			}
			break;
		case "Level4h":
			// Launches Train2, which only level 9 switches on in Start, and switches the signals
			// to fast red blinking.
			moveRef2.ChangeSpeed(6.5f);
			Train2.GetComponent<AudioSource>().Play();
			HornGO.GetComponent<AudioSource>().Play();
			//Blinking Lights On Off
			SignalLightStillBlinkBool = false;
			StartCoroutine(ChangeSignalBlink(1));
			break;
		case "Level4p":
			if (Slider2.GetComponent<Slider>().value > 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNameq]);
			}
			break;
		case "Level4q":
			if (BellForMoneyDone == true)	{
				BellForMoneyDone = false;
				BlinkOff ();
			}
			break;
		case "Level4r":
			if (BellForMoneyDone == false) {
				Debug.Log ("Ring Bell Now");
				BellForMoneyDone = true;
				BlinkBGOn("Bell");
			}
			break;
		case "Level4x":
			// Stop sequence on this route: Event1 shows the brake prompt, Event2 counts the
			// station and sets TrainStop, and Event3 fails the level if the train has not halted
			// by then. All of it waits for the intro to finish.
			if (TrainStop == false && StartProgress == 4) {
				BlinkBrakeBoolOnOff = true;
				BlinkBGOn("Brake");
			}
			break;
		case "Level4j":
			ObstaclesLevel_11[5].SetActive(true);
			break;
		default:
			break;
		}
		//Camera 4th Way Point
		switch (moveRefStartCamera4.pathContainer.name) {
		case "StartCamera4":
			if (GameController.LEVEL == 4 && StartProgress == 3 ) {
				StartProgress ++;
				CameraMain.SetActive(true);
				StartCamera4.SetActive(false);
				Btn_SkipInitialCameraMovementGO.SetActive(false);
			}
			if (GameController.LEVEL == 7 && StartProgress == 3 ) {
				StartProgress ++;
				CameraMain.SetActive(true);
				StartCamera4_7.SetActive(false);
				Btn_SkipInitialCameraMovementGO.SetActive(false);
			}
			if (GameController.LEVEL == 9 && StartProgress == 3 ) {
				StartProgress ++;
				CameraMain.SetActive(true);
				StartCamera4.SetActive(false);
				Btn_SkipInitialCameraMovementGO.SetActive(false);
			}
			if (GameController.LEVEL == 11 && StartProgress == 3 ) {
				StartProgress ++;
				CameraMain.SetActive(true);
				StartCamera4_11.SetActive(false);
				Btn_SkipInitialCameraMovementGO.SetActive(false);
			}
			
			// When the intro ends, the controls appear and the countdown starts once.
			if (StartProgress == 4) {
				ShowHideGUI(true);
				if (CountDownTimerBool == false) {
					StartCoroutine(CountDownTimerCO());
				}
			}
			break;
		default:
			break;
		}
		//Camera 3rd Way Point
		switch (moveRefStartCamera3.pathContainer.name) {
		case "StartCamera3":
			if (GameController.LEVEL == 4 && StartProgress == 2 ) {
				StartProgress ++;
				StartCamera4.SetActive(true);
				StartCamera3.SetActive(false);
			}
			if (GameController.LEVEL == 7 && StartProgress == 2 ) {
				StartProgress ++;
				StartCamera4_7.SetActive(true);
				StartCamera3_7.SetActive(false);
			}
			if (GameController.LEVEL == 9 && StartProgress == 2 ) {
				StartProgress ++;
				StartCamera4.SetActive(true);
				StartCamera3.SetActive(false);
			}
			if (GameController.LEVEL == 11 && StartProgress == 2 ) {
				StartProgress ++;
				StartCamera4_11.SetActive(true);
				StartCamera3_11.SetActive(false);
			}
			
			break;
		default:
			break;
		}
		//Camera 2nd Way Point
		switch (moveRefStartCamera2.pathContainer.name) {
		case "StartCamera2":
			if (GameController.LEVEL == 4 && StartProgress == 1 ) {
				StartProgress ++;
				StartCamera3.SetActive(true);
				StartCamera2.SetActive(false);
			}
			if (GameController.LEVEL == 7 && StartProgress == 1 ) {
				StartProgress ++;
				StartCamera3_7.SetActive(true);
				StartCamera2_7.SetActive(false);
			}
			if (GameController.LEVEL == 9 && StartProgress == 1 ) {
				StartProgress ++;
				StartCamera3.SetActive(true);
				StartCamera2.SetActive(false);
			}
			if (GameController.LEVEL == 11 && StartProgress == 1 ) {
				StartProgress ++;
				StartCamera3_11.SetActive(true);
				StartCamera2_11.SetActive(false);
			}
			break;
		default:
			break;
		}
		//Camera 1st Way Point
		switch (moveRefStartCamera1.pathContainer.name) {
		case "StartCamera1":
			if (GameController.LEVEL == 4 && StartProgress == 0 ) {
				StartProgress ++;
				StartCamera2.SetActive(true);
				StartCamera1.SetActive(false);
			}
			if (GameController.LEVEL == 7 && StartProgress == 0 ) {
				StartProgress ++;
				StartCamera2_7.SetActive(true);
				StartCamera1_7.SetActive(false);
			}
			if (GameController.LEVEL == 9 && StartProgress == 0 ) {
				StartProgress ++;
				StartCamera2.SetActive(true);
				StartCamera1.SetActive(false);
			}
			if (GameController.LEVEL == 11 && StartProgress == 0 ) {
				StartProgress ++;
				StartCamera2_11.SetActive(true);
				StartCamera1_11.SetActive(false);
			}
			break;
		default:
			break;
		}
	}
	
	//Event 2
	public void Event2() {
		moveRef.moveToPath = true;
		switch (moveRef.pathContainer.name) {
		case "Level4b":
			if (Slider2.GetComponent<Slider>().value > 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNamec]);
			}
			if (BellForMoneyDone == false) {
				Debug.Log ("Ring Bell Now");
				BellForMoneyDone = true;
				BlinkBGOn("Bell");
			}
			break;
		case "Level4c":
			if (Slider2.GetComponent<Slider>().value > 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNamed]);
			}
			break;
		case "Level4d":
			if (TrainStop == false && StartProgress == 4) {
				BlinkBrakeBoolOnOff = true;
				BlinkBGOn("Brake");
			}
			break;
		case "Level4e":
			if (TrainStop == false && StartProgress == 4) {
				BlinkBrakeBoolOnOff = true;
				BlinkBGOn("Brake");
			}
			break;
		case "Level4f":
			if (Slider2.GetComponent<Slider>().value < 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNameg]);
			}
			break;
		case "Level4v":
			if (Slider2.GetComponent<Slider>().value > 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNamef]);
			}
			if (BellForMoneyDone == false) {
				Debug.Log ("Ring Bell Now");
				BellForMoneyDone = true;
				BlinkBGOn("Bell");
			}
			break;
		case "Level4x":
			if (TrainStop == false && StartProgress == 4) {
				Debug.Log ("Stop Train Now");
				// Counted as soon as the marker is passed; whether the train halts in time is
				// decided later by Update or by Event3.
				StationsLeft -= 1;
				TrainStop = true;
			}
			break;
		case "Level4j":
			if (Slider2.GetComponent<Slider>().value < 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNamek]);
			}
			break;
		case "Level4h":
			if (Slider2.GetComponent<Slider>().value > 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNamee]);
			}
			// Both ways are checked: above 1 takes pathNamee, below 1 takes pathNamew, and exactly
			// 1 stays.
			if (Slider2.GetComponent<Slider>().value < 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNamew]);
			}
			break;
		case "Level4l":
			if (HornForMoneyDone == false) {
				Debug.Log ("Blow Horn Now");
				HornForMoneyDone = true;
				BlinkBGOn("Horn");
			}
			break;
		case "Level4m":
			if (Slider2.GetComponent<Slider>().value < 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNamen]);
			}
			break;
		case "Level4n":
			if (TrainStop == false && StartProgress == 4) {
				BlinkBrakeBoolOnOff = true;
				BlinkBGOn("Brake");
			}
			break;
		case "Level4o":
			if (TrainStop == false && StartProgress == 4) {
				BlinkBrakeBoolOnOff = true;
				BlinkBGOn("Brake");
			}
			break;
		case "Level4r":
			if (Slider2.GetComponent<Slider>().value > 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNames]);
			}
			break;
		default:
			break;	
		}
	}
	
	//Event 3
	public void Event3() {
		moveRef.moveToPath = true;
		switch (moveRef.pathContainer.name) {
		case "Level4b":
			if (BellForMoneyDone == true)	{
				BellForMoneyDone = false;
				BlinkOff ();
			}
			break;
		case "Level4d":
			if (TrainStop == false && StartProgress == 4) {
				Debug.Log ("Stop Train Now");
				StationsLeft -= 1;
				TrainStop = true;
			}
			break;
		case "Level4e":
			if (TrainStop == false && StartProgress == 4) {
				Debug.Log ("Stop Train Now");
				StationsLeft -= 1;
				TrainStop = true;
			}
			break;
		case "Level4i":
			if (Slider2.GetComponent<Slider>().value < 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNamej]);
			}
			break;
		case "Level4l":
			if (Slider2.GetComponent<Slider>().value > 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNamem]);
			}
			if (HornForMoneyDone == true) {
				HornForMoneyDone = false;
				BlinkOff ();
			}
			break;
		case "Level4n":
			if (TrainStop == false && StartProgress == 4) {
				Debug.Log ("Stop Train Now");
				StationsLeft -= 1;
				TrainStop = true;
			}
			break;
		case "Level4o":
			if (TrainStop == false && StartProgress == 4) {
				Debug.Log ("Stop Train Now");
				StationsLeft -= 1;
				TrainStop = true;
			}
			break;
		case "Level4s":
			if (TrainStop == false && StartProgress == 4) {
				BlinkBrakeBoolOnOff = true;
				BlinkBGOn("Brake");
			}
			break;
		// Reaching this marker with TrainStop still set means the train ran past the station
		// without halting.
		case "Level4x":
			//Stop at station FAIL!
			if (TrainStop == true) {
				TrainStop = false;
				LevelPassFailFunc("fail1");
			}
			break;
		}
	}
	
	
	//Event 4
	public void Event4() 
	{
		moveRef.moveToPath = true;
		switch (moveRef.pathContainer.name) {
		// Fail markers for the d, e, n and o stops, after Event2 showed the prompt and Event3
		// counted the station.
		case "Level4d":
			//Stop at station FAIL!
			if (TrainStop == true) {
				TrainStop = false;
				LevelPassFailFunc("fail1");
			}
			break;
		case "Level4e":
			//Stop at station FAIL!
			if (TrainStop == true) {
				TrainStop = false;
				LevelPassFailFunc("fail1");
			}
			break;
		case "Level4k":
			if (Slider2.GetComponent<Slider>().value < 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNamel]);
			}
			break;
		case "Level4n":
			//Stop at station FAIL!
			if (TrainStop == true) {
				TrainStop = false;
				LevelPassFailFunc("fail1");
			}
			break;
		case "Level4o":
			//Stop at station FAIL!
			if (TrainStop == true) {
				TrainStop = false;
				LevelPassFailFunc("fail1");
			}
			break;
		default:
			break;	
		}
	}
	
	//Event 5
	public void Event5() {
		moveRef.moveToPath = true;
		switch (moveRef.pathContainer.name) {
		case "Level4q":
			// Launches Train3 at 6.5 and switches the signals to fast red blinking.
			Train3.SetActive(true);
			moveRef3.ChangeSpeed(6.5f);
			Train3.GetComponent<AudioSource>().Play();
			HornGO.GetComponent<AudioSource>().Play();
			//Blinking Lights On Off
			SignalLightStillBlinkBool = false;
			StartCoroutine(ChangeSignalBlink(1));
			break;
		// Counts the s station; Event3 showed its prompt and Event6 is its fail marker.
		case "Level4s":
			if (TrainStop == false && StartProgress == 4) {
				Debug.Log ("Stop Train Now");
				StationsLeft -= 1;
				TrainStop = true;
			}
			break;
		case "Level4w":
			if (HornForMoneyDone == false) {
				Debug.Log ("Blow Horn Now");
				HornForMoneyDone = true;
				BlinkBGOn("Horn");
			}
			break;
		}
	}
	
	//Event 6
	public void Event6() {
		moveRef.moveToPath = true;
		switch (moveRef.pathContainer.name) {
		case "Level4q":
			if (Slider2.GetComponent<Slider>().value > 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNamer]);
			}
			break;
		case "Level4s":
			//Stop at station FAIL!
			if (TrainStop == true) {
				TrainStop = false;
				LevelPassFailFunc("fail1");
			}
			break;
		case "Level4w":
			if (Slider2.GetComponent<Slider>().value < 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNamex]);
			}
			if (HornForMoneyDone == true) {
				HornForMoneyDone = false;
				BlinkOff ();
			}
			break;
		case "Level4n":
			// Launches Train5 at 6.5 and switches the signals to fast red blinking.
			Train5.SetActive(true);
			moveRef5.ChangeSpeed(6.5f);
			Train5.GetComponent<AudioSource>().Play();
			HornGO.GetComponent<AudioSource>().Play();
			//Blinking Lights On Off
			SignalLightStillBlinkBool = false;
			StartCoroutine(ChangeSignalBlink(1));
			break;
		}
	}
	
	//Event 7
	public void Event7() {
		moveRef.moveToPath = true;
		switch (moveRef.pathContainer.name) {
		case "Level4n":
			if (HornForMoneyDone == false) {
				Debug.Log ("Blow Horn Now");
				HornForMoneyDone = true;
				BlinkBGOn("Horn");
			}
			break;
		}
			//Stop Train 2
			switch (moveRef2.pathContainer.name) {
			// The other movers are checked whatever the main route is: a train at its stop point
			// has its sound silenced, and the signals return to slow green blinking.
			case "Level4Train2":
				SignalLightStillBlinkBool = false;
				Train2.GetComponent<AudioSource>().Stop();
				StartCoroutine(ChangeSignalBlink(2));
				break;
			}
			//Stop Train 3
			switch (moveRef3.pathContainer.name) {
			case "Level4Train3":
				SignalLightStillBlinkBool = false;
				Train3.GetComponent<AudioSource>().Stop();
				StartCoroutine(ChangeSignalBlink(2));
				break;
			}
			//Stop Train 4
			switch (moveRef4.pathContainer.name) {
			case "Level4Train4":
				SignalLightStillBlinkBool = false;
				Train4.GetComponent<AudioSource>().Stop();
				StartCoroutine(ChangeSignalBlink(2));				
				break;
			}
			//Stop Train 5
			switch (moveRef5.pathContainer.name) {
			case "Level4Train5":
				SignalLightStillBlinkBool = false;
				Train5.GetComponent<AudioSource>().Stop();
				StartCoroutine(ChangeSignalBlink(2));
				break;
			}
	}
	
	//Event 8
	public void Event8() {
		moveRef.moveToPath = true;
		switch (moveRef.pathContainer.name) {
		case "Level4d":
			if (Slider2.GetComponent<Slider>().value < 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNamet]);
			}
			if (Slider2.GetComponent<Slider>().value > 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNamee]);
			}
			break;
		
		case "Level4n":
			if (HornForMoneyDone == true) {
				HornForMoneyDone = false;
				BlinkOff ();
			}
			break;
		}
		//Train4 Level4
		switch (moveRef4.pathContainer.name) {
		// Train4 is hidden when this event fires while its mover is on the Level4Train4 route.
		case "Level4Train4":
			
			Train4.SetActive(false);
			break;
		}
	}
	
	//Event 9
	public void Event9() {
		moveRef.moveToPath = true;
		switch (moveRef.pathContainer.name) {
		case "Level4n":
			// Slider2 below 1 moves the train onto pathNameo; other values keep the route.
			if (Slider2.GetComponent<Slider>().value < 1) {
				moveRef.SetPath(WaypointManager.Paths[pathNameo]);
			}
			break;
		}
	}
	
	/// <summary>
	/// Waits time seconds, then toggles the lamp in every signal of the given level. Light 1 uses
	/// slot 1 and red, every 0.25 s; light 2 uses slot 2 and green, every 0.5 s. A level other than
	/// 4, 7, 9 or 11 changes no signal.
	/// </summary>
	IEnumerator SignalBlink(int level, int light, float time) {
		yield return new WaitForSeconds(time);
		if (level == 4) {
			if (SignalLightBool == false) {
				SignalLightBool = true;
				for (int i = 0; i < SignalsLevel_4.Length; i ++) {
					// Editing only the copied array would not change the signal, so it is assigned
					// back after the slot is set.
					Material[] mats = SignalsLevel_4[i].GetComponent<Renderer>().materials;
					if (light == 1) {
						mats[1] = SignalMatOff;
					}
					if (light == 2) {
						mats[2] = SignalMatOff;
					}
					SignalsLevel_4[i].GetComponent<Renderer>().materials = mats;
				}
			}
			else {
				SignalLightBool = false;
				for (int i = 0; i < SignalsLevel_4.Length; i ++) {
					Material[] mats = SignalsLevel_4[i].GetComponent<Renderer>().materials;
					if (light == 1) {
						mats[1] = SignalMatRed;
					}
					if (light == 2) {
						mats[2] = SignalMatGreen;
					}
					SignalsLevel_4[i].GetComponent<Renderer>().materials = mats;
				}
			}
		}
		if (level == 7) {
			if (SignalLightBool == false) {
				SignalLightBool = true;
				for (int i = 0; i < SignalsLevel_7.Length; i ++) {
					Material[] mats = SignalsLevel_7[i].GetComponent<Renderer>().materials;
					if (light == 1) {
						mats[1] = SignalMatOff;
					}
					if (light == 2) {
						mats[2] = SignalMatOff;
					}
					SignalsLevel_7[i].GetComponent<Renderer>().materials = mats;
				}
			}
			else {
				SignalLightBool = false;
				for (int i = 0; i < SignalsLevel_7.Length; i ++) {
					Material[] mats = SignalsLevel_7[i].GetComponent<Renderer>().materials;
					if (light == 1) {
						mats[1] = SignalMatRed;
					}
					if (light == 2) {
						mats[2] = SignalMatGreen;
					}
					SignalsLevel_7[i].GetComponent<Renderer>().materials = mats;
				}
			}
		}
		if (level == 9) {
			if (SignalLightBool == false) {
				SignalLightBool = true;
				for (int i = 0; i < SignalsLevel_9.Length; i ++) {
					Material[] mats = SignalsLevel_9[i].GetComponent<Renderer>().materials;
					if (light == 1) {
						mats[1] = SignalMatOff;
					}
					if (light == 2) {
						mats[2] = SignalMatOff;
					}
					SignalsLevel_9[i].GetComponent<Renderer>().materials = mats;
				}
			}
			else {
				SignalLightBool = false;
				for (int i = 0; i < SignalsLevel_9.Length; i ++) {
					Material[] mats = SignalsLevel_9[i].GetComponent<Renderer>().materials;
					if (light == 1) {
						mats[1] = SignalMatRed;
					}
					if (light == 2) {
						mats[2] = SignalMatGreen;
					}
					SignalsLevel_9[i].GetComponent<Renderer>().materials = mats;
				}
			}
		}
		if (level == 11) {
			if (SignalLightBool == false) {
				SignalLightBool = true;
				for (int i = 0; i < SignalsLevel_11.Length; i ++) {
					Material[] mats = SignalsLevel_11[i].GetComponent<Renderer>().materials;
					if (light == 1) {
						mats[1] = SignalMatOff;
					}
					if (light == 2) {
						mats[2] = SignalMatOff;
					}
					SignalsLevel_11[i].GetComponent<Renderer>().materials = mats;
				}
			}
			else {
				SignalLightBool = false;
				for (int i = 0; i < SignalsLevel_11.Length; i ++) {
					Material[] mats = SignalsLevel_11[i].GetComponent<Renderer>().materials;
					if (light == 1) {
						mats[1] = SignalMatRed;
					}
					if (light == 2) {
						mats[2] = SignalMatGreen;
					}
					SignalsLevel_11[i].GetComponent<Renderer>().materials = mats;
				}
			}
		}
		// Each tick starts a fresh coroutine rather than looping, so clearing the flag ends the
		// chain at its next tick.
		if (SignalLightStillBlinkBool == true) {
			if (light == 1) {
				StartCoroutine(SignalBlink(level, light, 0.25f));
				
			}
			if (light == 2) {
				StartCoroutine(SignalBlink(level, light, 0.5f));
			}
		}
	}
	
	/// <summary>
	/// Switches every signal to another blink pattern. The 0.5 s wait is as long as the slowest
	/// tick, so the old chain has seen the cleared flag and stopped. Then both lamps of all four
	/// levels' signals go off, and a new chain starts for GameController.LEVEL.
	/// </summary>
	IEnumerator ChangeSignalBlink(int light) {
		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < SignalsLevel_4.Length; i ++) {
			Material[] mats = SignalsLevel_4[i].GetComponent<Renderer>().materials;
			mats[1] = SignalMatOff;
			mats[2] = SignalMatOff;
			SignalsLevel_4[i].GetComponent<Renderer>().materials = mats;
		}
		for (int i = 0; i < SignalsLevel_7.Length; i ++) {
			Material[] mats = SignalsLevel_7[i].GetComponent<Renderer>().materials;
			mats[1] = SignalMatOff;
			mats[2] = SignalMatOff;
			SignalsLevel_7[i].GetComponent<Renderer>().materials = mats;
		}
		for (int i = 0; i < SignalsLevel_9.Length; i ++) {
			Material[] mats = SignalsLevel_9[i].GetComponent<Renderer>().materials;
			mats[1] = SignalMatOff;
			mats[2] = SignalMatOff;
			SignalsLevel_9[i].GetComponent<Renderer>().materials = mats;
		}
		for (int i = 0; i < SignalsLevel_11.Length; i ++) {
			Material[] mats = SignalsLevel_11[i].GetComponent<Renderer>().materials;
			mats[1] = SignalMatOff;
			mats[2] = SignalMatOff;
			SignalsLevel_11[i].GetComponent<Renderer>().materials = mats;
		}		
		// Must be set before the new chain starts, or that chain would stop after one tick.
		SignalLightStillBlinkBool = true;
		if (light == 1) {
			StartCoroutine(SignalBlink(GameController.LEVEL, 1, 0.25f));						
		}
		else if (light == 2) {
			StartCoroutine(SignalBlink(GameController.LEVEL, 2, 0.5f));
		}
	}
	
	/// <summary>
	/// Acts on a result string: pass, fail for a crash, fail1 for a missed stop or time out,
	/// moreStationsRemaining for a served station. Each of these sets GameStop, hides the controls
	/// and clears the prompts; any other string does nothing.
	/// </summary>
	void LevelPassFailFunc(string what) {
		if (what == "pass") {
			GameStop = true;
			LevelPassFail = 1;
			// Coins grow by the run's XP plus 250; for example 750 XP adds 1000 coins.
			PlayerPrefs.SetInt("COINS", PlayerPrefs.GetInt("COINS") + GameController.XP + 250);
			GameController.XP = 0;
			// Replaying an earlier level unlocks nothing. Finishing the highest unlocked level
			// raises MAXLEVEL, and SKILLLEVEL rises whenever the new value is a multiple of 3:
			// finishing 11 unlocks 12 and adds a skill level.
			if (GameController.LEVEL == PlayerPrefs.GetInt("MAXLEVEL") ) {
				PlayerPrefs.SetInt("MAXLEVEL", PlayerPrefs.GetInt("MAXLEVEL") + 1);
				if (PlayerPrefs.GetInt("MAXLEVEL") % 3 == 0) {
					PlayerPrefs.SetInt("SKILLLEVEL", PlayerPrefs.GetInt("SKILLLEVEL") + 1);
				}
			}
			// Writes the preferences now rather than waiting for the application to quit.
			PlayerPrefs.Save();
			ShowHideGUI(false);
			BlinkOff ();
			StartCoroutine(ShowAdWhenReady());
			StartCoroutine(ShowPanelCO("PanelPass"));
		}
		else if (what == "fail") {
			GameStop = true;
			// LevelPassFail 2 ends the countdown, and the fail panel follows the explosion 1.76 s
			// later.
			LevelPassFail = 2;
			ShowHideGUI(false);
			BlinkOff ();
			GameController.XP = 0;
			StartCoroutine(ShowAdWhenReady());
			StartCoroutine(ShowPanelCO("PanelFail"));
		}
		else if (what == "fail1") {
			// Shows the fail panel at once, plays the failure sound and halts the train.
			GameStop = true;
			ShowHideGUI(false);
			ShowHidePanels(true, "PanelFail");
			ExplosionMissionFailedGO.GetComponent<AudioSource>().Play();
			moveRef.ChangeSpeed(0);
			Txt_Speed.text = Math.Round(moveRef.speed * 10f , 1).ToString() + " Km/h";
			BlinkOff ();
			GameController.XP = 0;
			StartCoroutine(ShowAdWhenReady());
		}
		else if (what == "moreStationsRemaining") {
			// Play pauses until Btn_MoreStationsRemainingOK_Pressed clears GameStop, and the
			// served station earns 350 XP.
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
	/// Delays the panel in scaled time: 1.76 s for fail and 0.51 s for pass.
	/// </summary>
	IEnumerator ShowPanelCO(string panel) {
		yield return new WaitForSeconds(0.01f);
		if (panel == "PanelFail") {
			yield return new WaitForSeconds(1.75f);
			ShowHidePanels(true, "PanelFail");
		}
		if (panel == "PanelPass") {
			yield return new WaitForSeconds(0.5f);
			ShowHidePanels(true, "PanelPass");
		}
	}
	
	/// <summary>
	/// Shows or hides both sliders and the five driving buttons together.
	/// </summary>
	void ShowHideGUI(bool what) {
		if (what == false) {
			Slider.SetActive(false);
			Slider2.SetActive(false);
			HornGOGO.SetActive(false);
			BellGOGO.SetActive(false);
			BrakeGOGO.SetActive(false);
			PauseGOGO.SetActive(false);
			CameraChangeGOGO.SetActive(false);
		}
		else {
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
	/// Hides all four panels whatever flag is passed.
	/// </summary>
	void ShowHidePanels(bool what) {
		PanelFail.SetActive(false);
		PanelPass.SetActive(false);
		PanelPause.SetActive(false);
		PanelMoreStations.SetActive(false);
	}
	
	/// <summary>
	/// Shows or hides one named panel; an unknown name does nothing. Hiding the more-stations panel
	/// also brings the controls back.
	/// </summary>
	void ShowHidePanels(bool what, string panel) {
		if (what == true) {
			if (panel == "PanelFail") {
				PanelFail.SetActive(true);
			}
			if (panel == "PanelPass") {
				PanelPass.SetActive(true);
			}
			if (panel == "PanelPause") {
				PanelPause.SetActive(true);
			}
			if (panel == "PanelMoreStations") {
				PanelMoreStations.SetActive(true);
			}
		}
		else {
			if (panel == "PanelFail") {
				PanelFail.SetActive(false);
			}
			if (panel == "PanelPass") {
				PanelPass.SetActive(false);
			}
			if (panel == "PanelPause") {
				PanelPause.SetActive(false);
			}
			if (panel == "PanelMoreStations") {
				PanelMoreStations.SetActive(false);
				ShowHideGUI(true);
			}
		}
	}
	
	public void Blink(string BlinkWhat) {
		StartCoroutine(BlinkCO(BlinkWhat));
	}
	
	/// <summary>
	/// Flashes the named prompt's first child every 0.25 s while that prompt's flag is set, by
	/// restarting itself. The chain keeps running while any of the three flags is set; once none
	/// is, it stops and clears the brake flag.
	/// </summary>
	IEnumerator BlinkCO(string BlinkWhat) {
		FlipFlop = !FlipFlop;
		yield return new WaitForSeconds(0.25f);
		if (FlipFlop == true) {
			if (BlinkWhat == "Bell" && BellForMoneyDone == true) {
				BlinkBell.transform.GetChild(0).gameObject.SetActive(true);
			}
			if (BlinkWhat == "Horn" && HornForMoneyDone == true) {
				BlinkHorn.transform.GetChild(0).gameObject.SetActive(true);
			}
			if (BlinkWhat == "Brake" && BlinkBrakeBoolOnOff == true) {
				BlinkBrake.transform.GetChild(0).gameObject.SetActive(true);
			}
		}
		else {
			if (BlinkWhat == "Bell" && BellForMoneyDone == true) {
				BlinkBell.transform.GetChild(0).gameObject.SetActive(false);
			}
			if (BlinkWhat == "Horn" && HornForMoneyDone == true) {
				BlinkHorn.transform.GetChild(0).gameObject.SetActive(false);
			}
			if (BlinkWhat == "Brake" && BlinkBrakeBoolOnOff == true) {
				BlinkBrake.transform.GetChild(0).gameObject.SetActive(false);
			}
		}
		if (BellForMoneyDone == true || HornForMoneyDone == true || BlinkBrakeBoolOnOff == true) {
			StartCoroutine(BlinkCO(BlinkWhat));
		}
		else {
			BlinkBrakeBoolOnOff = false;
		}
	}
	
	/// <summary>
	/// Hides one prompt background but leaves the flags alone; callers clear those themselves.
	/// </summary>
	void BlinkOff(string BlinkOffWhatBG) {
		if (BlinkOffWhatBG == "Bell") {
			BlinkBell.SetActive(false);
		}
		if (BlinkOffWhatBG == "Horn") {
			BlinkHorn.SetActive(false);
		}
		if (BlinkOffWhatBG == "Brake") {
			BlinkBrake.SetActive(false);
		}
	}
	
	/// <summary>
	/// Hides all three prompts and clears the brake flag; the horn and bell flags are left to the
	/// caller.
	/// </summary>
	void BlinkOff() {
		BlinkBell.SetActive(false);
		BlinkHorn.SetActive(false);
		BlinkBrake.SetActive(false);
		BlinkBrakeBoolOnOff = false;
	}
	
	/// <summary>
	/// Shows the prompt background, then starts its flashing chain.
	/// </summary>
	void BlinkBGOn(string BlinkWhatBG) {
		if (BlinkWhatBG == "Bell") {
			BlinkBell.SetActive(true);
		}
		if (BlinkWhatBG == "Horn") {
			BlinkHorn.SetActive(true);
		}
		if (BlinkWhatBG == "Brake") {
			BlinkBrake.SetActive(true);
		}
		Blink(BlinkWhatBG);
	}
	
	/// <summary>
	/// Reloads scene_004 without changing GameController.LEVEL.
	/// </summary>
	public void Btn_RestartLevel_Pressed() {
		ButtonClickAudioGO.GetComponent<AudioSource>().Play();
		SceneManager.LoadScene("scene_004");
	}

	/// <summary>
	/// Resumes driving after a served station: with GameStop false, throttle changes work again.
	/// </summary>
	public void Btn_MoreStationsRemainingOK_Pressed() {
		ShowHideGUI(true);
		GameStop = false;
		ButtonClickAudioGO.GetComponent<AudioSource>().Play();
		PanelMoreStations.SetActive(false);
	}
	
	public void Btn_Pause_Pressed() {
		ShowHideGUI(false);
		ButtonClickAudioGO.GetComponent<AudioSource>().Play();
		// Finds the running-train sound by object name and stops it.
		GameObject.Find("TrainMoving").GetComponent<AudioSource>().Stop();
		// Freezing scaled time also holds WaitForSeconds coroutines, such as the countdown and
		// speed steps, until Continue. The ad coroutine waits in real time and still runs.
		Time.timeScale = 0;
		ShowHidePanels(true, "PanelPause");
		StartCoroutine(ShowAdWhenReady());
    }

	/// <summary>
	/// Cycles three seats on the train. Each press applies the pose for the current index, then
	/// moves to the next, wrapping from 3 back to 1; the first press applies pose 1.
	/// </summary>
	public void Btn_ChangeCamera_Pressed() {
		ButtonClickAudioGO.GetComponent<AudioSource>().Play();

		if (TrainCameraCurrentPosition == 1){
			CameraMain.transform.localPosition = new Vector3(-1.75f, 3.13f, -4.54f);
			CameraMain.transform.localRotation = Quaternion.Euler(0, 5, 0);
		}else if (TrainCameraCurrentPosition == 2){
			CameraMain.transform.localPosition = new Vector3(0f, 2.5f, 2.3f);
			CameraMain.transform.localRotation = Quaternion.Euler(0, 0, 0);
		}
		else if (TrainCameraCurrentPosition == 3){
			CameraMain.transform.localPosition = new Vector3(0f, 4.33f, -5.25f);	
			CameraMain.transform.localRotation = Quaternion.Euler(15f, 0f, 0f);
		}

		TrainCameraCurrentPosition ++;
		if (TrainCameraCurrentPosition == 4) {
			TrainCameraCurrentPosition = 1;
		}
	}

	public void Btn_Continue_Pressed() {
		ShowHideGUI(true);
		ButtonClickAudioGO.GetComponent<AudioSource>().Play();
		// The running sound comes back only if the train is faster than 1.
		if (moveRef.speed > 1) {
			GameObject.Find("TrainMoving").GetComponent<AudioSource>().Play();
		}
		Time.timeScale = 1;
		ShowHidePanels(false, "PanelPause");
    }
    
	public void Btn_MainMenu_Pressed() {
		ButtonClickAudioGO.GetComponent<AudioSource>().Play();
		SceneManager.LoadScene("MainMenu");
	}
	
	/// <summary>
	/// Each level loads its follow-up scene. The new values 5, 8, 10 and 12 match none of the later
	/// checks, so only one load runs; other levels do nothing.
	/// </summary>
	public void Btn_ContinueNextLevel_Pressed() {
		ButtonClickAudioGO.GetComponent<AudioSource>().Play();
		//NextLevel
		if (GameController.LEVEL == 4) {
			GameController.LEVEL = 5;
			SceneManager.LoadScene("scene_001");
		}
		if (GameController.LEVEL == 7) {
			GameController.LEVEL = 8;
			SceneManager.LoadScene("scene_003");
		}
		if (GameController.LEVEL == 9) {
			GameController.LEVEL = 10;
			SceneManager.LoadScene("scene_003");
		}
		if (GameController.LEVEL == 11) {
			GameController.LEVEL = 12;
			SceneManager.LoadScene("scene_003");
		}
	}
	
	/// <summary>
	/// Jumps past the intro: hides all twelve start cameras, sets StartProgress to 4 so station
	/// markers count, and starts the countdown unless it already runs.
	/// </summary>
	public void Btn_SkipInitialCameraMovement_Pressed() {
		ButtonClickAudioGO.GetComponent<AudioSource>().Play();
		ShowHideGUI(true);
		if (CountDownTimerBool == false) {
			StartCoroutine(CountDownTimerCO());
		}
		StartCamera1.SetActive(false);
		StartCamera2.SetActive(false);
		StartCamera3.SetActive(false);
		StartCamera4.SetActive(false);
		StartCamera1_7.SetActive(false);
		StartCamera2_7.SetActive(false);
		StartCamera3_7.SetActive(false);
		StartCamera4_7.SetActive(false);
		StartCamera1_11.SetActive(false);
		StartCamera2_11.SetActive(false);
		StartCamera3_11.SetActive(false);
		StartCamera4_11.SetActive(false);
		Btn_SkipInitialCameraMovementGO.SetActive(false);
		StartProgress = 4;
		TrainStop = false;
		CameraMain.SetActive(true);
	}	
	
	/// <summary>
	/// Counts down one second per call by starting a fresh copy of itself; from 240 the first tick
	/// shows 239.
	/// </summary>
	IEnumerator CountDownTimerCO() {
		if (CountDownTimerBool == false) {
			CountDownTimerBool = true;
		}
		TimeLeft -= 1;
		Txt_Time.text = TimeLeft.ToString();
		yield return new WaitForSeconds(1);
		// A pass or crash result ends the chain before another tick.
		if (LevelPassFail != 0) yield break;
		// At 0 the level fails, and below 1 no new tick is started.
		if (TimeLeft < 1) {
			LevelPassFailFunc("fail1");
		}
		if (TimeLeft > 0) {
			StartCoroutine(CountDownTimerCO());
		}
	}
	
	/// <summary>
	/// Puts the +XP label back at its start spot at 1.5 scale, then starts the slide.
	/// </summary>
	private void XPGainTransition(int xp) {
		Txt_XPTransition.text = "+" + xp.ToString();
		Txt_XPTransition.transform.localPosition = new Vector3(-310, -50, 0);
		Txt_XPTransition.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		StartCoroutine(XPGainTransitionCO(xp));
	}

	private Vector3 DummyV3;
	IEnumerator XPGainTransitionCO(int xp) {
		// Each 0.0125 s step moves the label 3.5 right and shrinks it by 0.02. From x -310 past
		// -150 takes 46 steps, ending near scale 0.58.
		while (Txt_XPTransition.transform.localPosition.x < -150f) {
			DummyV3 = Txt_XPTransition.transform.localPosition;
			DummyV3.x += 3.5f;
			Txt_XPTransition.transform.localPosition = DummyV3;
			DummyV3 = Txt_XPTransition.transform.localScale;
			DummyV3.x -= 0.02f;
			DummyV3.y -= 0.02f;
			Txt_XPTransition.transform.localScale = DummyV3;
			yield return new WaitForSeconds(0.0125f);
		}
		// Parks the label at x 300 at normal scale once the slide ends.
		if (Txt_XPTransition.transform.localPosition.y >= -150f) {
			Txt_XPTransition.transform.localPosition = new Vector3(300, -50, 0);
			Txt_XPTransition.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}
	
	/// <summary>
	/// Waits one real second, unaffected by a paused timeScale, then polls every frame until an ad
	/// is ready and shows it. Started at scene start, on pause and on each level result.
	/// </summary>
	IEnumerator ShowAdWhenReady() {
		yield return new WaitForSecondsRealtime(1f);
		while (!Advertisement.isReady()) {
			yield return null;
		}
		Advertisement.Show();
	}
	
}
