using UnityEngine;
using System.IO;
using UnityEngine.UI;
using SWS;

/// <summary>
/// Drives the main menu and the train selection view in one scene. SceneState picks which object
/// group is visible, and CurrentTrain (1 to 7 once selection opens) picks the spec panel, price and
/// camera path.
/// </summary>
public class MainMenu : MonoBehaviour
{
    //Spline move ref to move the camera
    public splineMove moveRef;

    //Camera list
    public GameObject Camera0;
    public GameObject Camera1;
    public GameObject Camera2;
    public GameObject Camera2Cover;

    //Game objects
    public GameObject HornSound;
    public GameObject TrainBuy;
    public GameObject TrainBuyMiss;
    public GameObject ButtonClickAudioGO;
    public GameObject PanelSettings;
    public GameObject PanelQuit;

    //Path names for spline move ref
    public string pathName2;
    public string pathName3;
    public string pathName4;
    public string pathName5;
    public string pathName6;
    public string pathName7;
    public string pathName8;

    public string pathName2a;
    public string pathName3a;
    public string pathName4a;
    public string pathName5a;
    public string pathName6a;
    public string pathName7a;
    public string pathName8a;

    //Path managers list
    public PathManager Path2;
    public PathManager Path3;
    public PathManager Path4;
    public PathManager Path5;
    public PathManager Path6;
    public PathManager Path7;
    public PathManager Path8;

    public PathManager Path2a;
    public PathManager Path3a;
    public PathManager Path4a;
    public PathManager Path5a;
    public PathManager Path6a;
    public PathManager Path7a;
    public PathManager Path8a;
    
    //A simple indicator whether the backfround music has been already played or not
    private bool BGMusicDone = false;

    //Keeps track of which gui is to be displayed
    private bool SceneState = false;

    //All the game objects in Main menu that need to hide or show
    public GameObject [] MainMenuObjs;
    public GameObject [] TrainSelectionObjs;

    //Texts
    public Text Txt_TopScore;
    public Text Txt_TopScoreTrainSelect;
    public Text Txt_SkillLevel;

    //A list of panels each containing specs for a single train
    public GameObject [] PanelsTrainSpecs;

    //Keep tracks which train is currently selected
    private int CurrentTrain;

    //Tran price Text 
    public Text Txt_TrainPrice;
    //A list of train price..
    public int [] TrainPrice;

    //This bool is used to check if the train was successfully bought or not
    private bool TrainBuyBool = false;

    //Particle System
    public GameObject ParticleSystemGO;

    //Keeps track of the direction the train selection camera is facing
    private bool LastCamDir = true;

	// Use this for initialization
	void Start ()
    {
        //Set time to normal
        //No two or more frames have gone by
        //OR
        //Has not started after the completion of the game
        //ie. Scene starts again
        Time.timeScale = 1;

        //Display Objs according to the state of the scene
        WhichGUIToDisplay();

        //Sound and Music Init
        //Initilize Sound And music
        SoundInit();
        MusicInit();

        //Setup the Sound and music Button..
        SoundCheck();
        MusicCheck();

        //Initialize Player Prefs
        PlayerPrefs.SetInt("Train1", 1);
        PlayerPrefs.SetInt("SelectedTrain", (int)Globals.TrainType.TrainType1);
        PlayerPrefs.Save();

        //Initialize Train
        CurrentTrain = 0;

        //Camera Setup..
        Camera0.GetComponent<Camera>().depth = -1;

        //Enable Sound On Camera0 only
        if (!Camera0.GetComponent<AudioListener>())
            Camera0.AddComponent<AudioListener>();

        //Play Horn Sound
        HornSound.GetComponent<AudioSource>().Play();

        Camera0.SetActive(true);
        Camera1.SetActive(false);
        Camera2Cover.SetActive(false);

        //Camer0 Spline Move Ref Set
        moveRef = Camera0.GetComponent<splineMove>();

        //UnlockedMainLevels Data
        if (PlayerPrefs.GetInt("MAXLEVEL") < 1 || PlayerPrefs.GetInt("MAXLEVEL") > 12)
        {
            PlayerPrefs.SetInt("MAXLEVEL", 1);
            PlayerPrefs.Save();
        }

        //Coins data
        if (PlayerPrefs.GetInt("COINS") < 0 || PlayerPrefs.GetInt("COINS") > 100000)
        {
            PlayerPrefs.SetInt("COINS", 0);
            PlayerPrefs.Save();
        }

        //SkillLevel data
        if (PlayerPrefs.GetInt("SKILLLEVEL") < 1 || PlayerPrefs.GetInt("SKILLLEVEL") > 5)
        {
            PlayerPrefs.SetInt("SKILLLEVEL", 1);
            PlayerPrefs.Save();
        }

        //Set Level Top Score
        Txt_TopScore.text = PlayerPrefs.GetInt("COINS").ToString();
        Txt_TopScoreTrainSelect.text = PlayerPrefs.GetInt("COINS").ToString();

        Txt_SkillLevel.text = PlayerPrefs.GetInt("SKILLLEVEL").ToString();
     }

    // Update is called once per frame
    void Update() 
    {
        //Backgound Music Play After Horn Sound..
        if (HornSound.GetComponent<AudioSource>().isPlaying == false && BGMusicDone == false)
        {
            Camera0.GetComponent<AudioSource>().Play();
            MusicCheck();

            BGMusicDone = true;
        }

        // Escape only opens the quit panel. Quitting still needs Btn_QuitYes_Pressed.
        if (Input.GetKeyDown(KeyCode.Escape))
            PanelQuit.SetActive(true);
    }

    /// <summary>
    /// Switches to train selection with the first train shown. CurrentTrain goes from 0 to 1, and
    /// its spec panel sits at index CurrentTrain - 1.
    /// </summary>
    public void Btn_TrainSelection_Pressed()
    {
        //Disable Particle System
        ParticleSystemGO.SetActive(false);

        //Click SFX..
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();

        //Flip the Scene State, used to check if the TRAIN SELECTION OR MAIN MENU is to be displayed or active
        SceneState = !SceneState;

        //Make sure which one is to be active and which one is not
        WhichGUIToDisplay();

        //Hide BUY BUTTON 
        TrainSelectionObjs[6].SetActive(false);

        //Also place the Next Button
        TrainSelectionObjs[3].SetActive(true);

        //Since the current train is 0 by default, we add another 1..
        //so that train having an index value 1 is displayed first..
        CurrentTrain++;

        //Enable the train specification panel of train level 1 with an index value 0
        PanelsTrainSpecs[CurrentTrain - 1].SetActive(true);

        //Change Cameras
        Camera0.GetComponent<Camera>().depth = -2;

        //Disable Sound from Camera0
        Destroy(Camera0.GetComponent<AudioListener>());
        
        Camera1.SetActive(false);
        Camera2Cover.SetActive(true);

        //Camera1 Spline Move Ref Set
        moveRef = Camera2Cover.GetComponent<splineMove>();

        //Change Path for Train1
        moveRef.SetPath(WaypointManager.Paths[pathName2]);
    }

    //Open Level Selection scene on btn pressed event
    public void Btn_LevelSelection_Pressed()
    {
        //Click SFX..
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();

        //Save CurrentTrain
        PlayerPrefs.SetInt("SelectedTrain", CurrentTrain);
        PlayerPrefs.Save();

        Debug.Log("Selected Train: " + CurrentTrain);        
        
        // Application.LoadLevel takes the scene name, so the GameScreens member names must match
        // scene names in the build.
        Application.LoadLevel(Globals.GameScreens.LevelSelection.ToString());
    }

    //Displays next two trains spec
    public void Btn_Next_Pressed()
    {
        if (CurrentTrain < (int)Globals.TrainType.TrainType7)
            CurrentTrain++;

        // The next button shows only when the train now selected is owned, so the player cannot
        // step past a train that has not been bought.
        if (CurrentTrain == (int)Globals.TrainType.TrainType1 && PlayerPrefs.GetInt("Train1") == 1)
            TrainSelectionObjs[3].SetActive(true);

        else if (CurrentTrain == (int)Globals.TrainType.TrainType2 && PlayerPrefs.GetInt("Train2") == 1)
            TrainSelectionObjs[3].SetActive(true);

        else if (CurrentTrain == (int)Globals.TrainType.TrainType3 && PlayerPrefs.GetInt("Train3") == 1)
            TrainSelectionObjs[3].SetActive(true);

        else if (CurrentTrain == (int)Globals.TrainType.TrainType4 && PlayerPrefs.GetInt("Train4") == 1)
            TrainSelectionObjs[3].SetActive(true);

        else if (CurrentTrain == (int)Globals.TrainType.TrainType5 && PlayerPrefs.GetInt("Train5") == 1)
            TrainSelectionObjs[3].SetActive(true);

        else if (CurrentTrain == (int)Globals.TrainType.TrainType6 && PlayerPrefs.GetInt("Train6") == 1)
            TrainSelectionObjs[3].SetActive(true);

        else if (CurrentTrain == (int)Globals.TrainType.TrainType7 && PlayerPrefs.GetInt("Train7") == 1)
            TrainSelectionObjs[3].SetActive(true);

        else
            TrainSelectionObjs[3].SetActive(false);

        //Determine which train needs to be disabled and which one needs to be enabled
        TrainBuyButtonONAndOFF();
     
        //Disable the panel showing the track
        PanelsTrainSpecs[CurrentTrain - 2].SetActive(false);

        //Enable the train specification panel of current train
        PanelsTrainSpecs[CurrentTrain - 1].SetActive(true);

        //If we are using camera # 3...
        if (Camera0.GetComponent<Camera>().depth == -2)
        {
            //Click SFX..
            ButtonClickAudioGO.GetComponent<AudioSource>().Play();

            //If the Camera is going in the other direction
            //means going the left or in the reverse direction..
            //The we need to change the Camera Direction to forward
            if (LastCamDir == false)
            {
                //Change Camera Angle... Slightly bend facing left
                Camera2.transform.rotation = Quaternion.Euler(Camera2.transform.localEulerAngles.x, Camera2.transform.localEulerAngles.y * -1, Camera2.transform.localEulerAngles.z);
                LastCamDir = !LastCamDir;
            }


            Camera1.SetActive(false);
            Camera2Cover.SetActive(true);

            //Camera1 Spline Move Ref Set
            moveRef = Camera2Cover.GetComponent<splineMove>();
            
            //Enable Autoo-Motion
            moveRef.moveToPath = true;

            // Speed is set before SetPath so the new path starts at this speed.
            moveRef.ChangeSpeed(10F);

            //Change Path for Train1
            switch (moveRef.pathContainer.name)
            {
                case "Path2":
                    moveRef.SetPath(WaypointManager.Paths[pathName3]);
                    break;
                case "Path3":
                    moveRef.SetPath(WaypointManager.Paths[pathName4]);
                    break;
                case "Path4":
                    moveRef.SetPath(WaypointManager.Paths[pathName5]);
                    break;
                case "Path5":
                    moveRef.SetPath(WaypointManager.Paths[pathName6]);
                    break;
                case "Path6":
                    moveRef.SetPath(WaypointManager.Paths[pathName7]);
                    break;
                case "Path7":
                    moveRef.SetPath(WaypointManager.Paths[pathName8]);
                    break;
                case "Path3a":
                    moveRef.SetPath(WaypointManager.Paths[pathName3]);
                    break;
                case "Path4a":
                    moveRef.SetPath(WaypointManager.Paths[pathName4]);
                    break;
                case "Path5a":
                    moveRef.SetPath(WaypointManager.Paths[pathName5]);
                    break;
                case "Path6a":
                    moveRef.SetPath(WaypointManager.Paths[pathName6]);
                    break;
                case "Path7a":
                    moveRef.SetPath(WaypointManager.Paths[pathName7]);
                    break;
                case "Path8a":
                    moveRef.SetPath(WaypointManager.Paths[pathName8]);
                    break;
            }
        }
    }

    //Displays previous two trains spec
    public void Btn_Previous_Pressed()
    {
        if (CurrentTrain > (int)Globals.TrainType.TrainType1)
            CurrentTrain--;

        if (CurrentTrain == (int)Globals.TrainType.TrainType1 && PlayerPrefs.GetInt("Train1") == 1)
            TrainSelectionObjs[3].SetActive(true);

        else if (CurrentTrain == (int)Globals.TrainType.TrainType2 && PlayerPrefs.GetInt("Train2") == 1)
            TrainSelectionObjs[3].SetActive(true);

        else if (CurrentTrain == (int)Globals.TrainType.TrainType3 && PlayerPrefs.GetInt("Train3") == 1)
            TrainSelectionObjs[3].SetActive(true);

        else if (CurrentTrain == (int)Globals.TrainType.TrainType4 && PlayerPrefs.GetInt("Train4") == 1)
            TrainSelectionObjs[3].SetActive(true);

        else if (CurrentTrain == (int)Globals.TrainType.TrainType5 && PlayerPrefs.GetInt("Train5") == 1)
            TrainSelectionObjs[3].SetActive(true);

        else if (CurrentTrain == (int)Globals.TrainType.TrainType6 && PlayerPrefs.GetInt("Train6") == 1)
            TrainSelectionObjs[3].SetActive(true);

        else if (CurrentTrain == (int)Globals.TrainType.TrainType7 && PlayerPrefs.GetInt("Train7") == 1)
            TrainSelectionObjs[3].SetActive(true);

        else
            TrainSelectionObjs[3].SetActive(false);         
        
        //Determine which train needs to be disabled and which one needs to be enabled
        TrainBuyButtonONAndOFF();

        // CurrentTrain was just decremented, so this index is the panel of the train just left.
        // Stepping from 3 to 2 hides index 2 and shows index 1.
        PanelsTrainSpecs[CurrentTrain].SetActive(false);

        //Enable the train specification panel of train level 1 with an index value 0
        PanelsTrainSpecs[CurrentTrain - 1].SetActive(true);

        //If we are using camera # 3...
        if (Camera0.GetComponent<Camera>().depth == -2)
        {
            //Click SFX..
            ButtonClickAudioGO.GetComponent<AudioSource>().Play();

            //If the Camera is going in the other direction
            //means going the rigght or in the forward direction..
            //The we need to change the Camera Direction to backwards
            if (LastCamDir == true)
            {
                //Change Camera Angle...
                // Rotate the Camera180 Degree
                Camera2.transform.rotation = Quaternion.Euler(Camera2.transform.localEulerAngles.x, Camera2.transform.localEulerAngles.y * -1, Camera2.transform.localEulerAngles.z);
                LastCamDir = !LastCamDir;
            }

            Camera1.SetActive(false);
            Camera2Cover.SetActive(true);

            //Camera1 Spline Move Ref Set
            moveRef = Camera2Cover.GetComponent<splineMove>();

            //Enable Autoo-Motion
            moveRef.moveToPath = true;

            moveRef.ChangeSpeed(10F);

            //Change Path for Train1
            switch (moveRef.pathContainer.name)
            {
                case "Path3":
                    moveRef.SetPath(WaypointManager.Paths[pathName3a]);
                    break;
                case "Path4":
                    moveRef.SetPath(WaypointManager.Paths[pathName4a]);
                    break;
                case "Path5":
                    moveRef.SetPath(WaypointManager.Paths[pathName5a]);
                    break;
                case "Path6":
                    moveRef.SetPath(WaypointManager.Paths[pathName6a]);
                    break;
                case "Path7":
                    moveRef.SetPath(WaypointManager.Paths[pathName7a]);
                    break;
                case "Path8":
                    moveRef.SetPath(WaypointManager.Paths[pathName8a]);
                    break;
                case "Path8a":
                    moveRef.SetPath(WaypointManager.Paths[pathName7a]);
                    break;
                case "Path7a":
                    moveRef.SetPath(WaypointManager.Paths[pathName6a]);
                    break;
                case "Path6a":
                    moveRef.SetPath(WaypointManager.Paths[pathName5a]);
                    break;
                case "Path5a":
                    moveRef.SetPath(WaypointManager.Paths[pathName4a]);
                    break;
                case "Path4a":
                    moveRef.SetPath(WaypointManager.Paths[pathName3a]);
                    break;
            }
        }
    }

    //The function to check if the trains are bought or not
    //When the train buy button is visible means the train is NOT bought
    //and thus needs to hide after the train has been bought/
    private void TrainBuyButtonONAndOFF()
    {
        switch (CurrentTrain)
        {
            case 1:
                if (PlayerPrefs.GetInt("Train1") == 1)
                    TrainSelectionObjs[6].SetActive(false);
                break;
            case 2:
                if (PlayerPrefs.GetInt("Train2") == 1)
                    TrainSelectionObjs[6].SetActive(false);
                else
                {
                    TrainSelectionObjs[6].SetActive(true);
                    Txt_TrainPrice.text = TrainPrice[1].ToString();
                }
                    
                break;
            case 3:
                if (PlayerPrefs.GetInt("Train3") == 1)
                    TrainSelectionObjs[6].SetActive(false);
                else
                {
                    TrainSelectionObjs[6].SetActive(true);
                    Txt_TrainPrice.text = TrainPrice[2].ToString();
                }

                break;
            case 4:
                if (PlayerPrefs.GetInt("Train4") == 1)
                    TrainSelectionObjs[6].SetActive(false);
                else
                {
                    TrainSelectionObjs[6].SetActive(true);
                    Txt_TrainPrice.text = TrainPrice[3].ToString();
                }

                break;
            case 5:
                if (PlayerPrefs.GetInt("Train5") == 1)
                    TrainSelectionObjs[6].SetActive(false);
                else
                {
                    TrainSelectionObjs[6].SetActive(true);
                    Txt_TrainPrice.text = TrainPrice[4].ToString();
                }

                break;
            case 6:
                if (PlayerPrefs.GetInt("Train6") == 1)
                    TrainSelectionObjs[6].SetActive(false);
                else
                {
                    TrainSelectionObjs[6].SetActive(true);
                    Txt_TrainPrice.text = TrainPrice[5].ToString();
                }

                break;
            case 7:
                if (PlayerPrefs.GetInt("Train7") == 1)
                    TrainSelectionObjs[6].SetActive(false);
                else
                {
                    TrainSelectionObjs[6].SetActive(true);
                    Txt_TrainPrice.text = TrainPrice[6].ToString();
                }
                    
                break;
        } //End of switch
    }

    //This function determines which gui element is to be shown or hidden
    //Two possiblities..
    //1 For the Main Menu objs
    //2 For the Train Selection Objs
    private void WhichGUIToDisplay()
    {
        if (SceneState == false)
        {
            //Display GUI of Main Menu and Hide Train Selection
            ShowHideGUI((int)Globals.SceneStates.MainMenu, true);
            ShowHideGUI((int)Globals.SceneStates.TrainSelection, false);
        }
        else
        {
            //Hide GUI of Main Menu and Display Train Selection
            ShowHideGUI((int)Globals.SceneStates.MainMenu, false);
            ShowHideGUI((int)Globals.SceneStates.TrainSelection, true);
        }
    }

    //Shows Hides the Main Menu
    //if What is TRUE then shows otherwise hides the Main Menu
    private void ShowHideGUI(int Which, bool What)
    {
        //Show Hide Main Menu
        if (Which == (int)Globals.SceneStates.MainMenu)
        {
            if (What)
            {
                //Show
                for (int i = 0; i < MainMenuObjs.Length; i++)
                {
                    MainMenuObjs[i].SetActive(true);
                }
            }
            else
            {
                //Hide
                for (int i = 0; i < MainMenuObjs.Length; i++)
                {
                    MainMenuObjs[i].SetActive(false);
                }
            }

        }
        else if (Which == (int)Globals.SceneStates.TrainSelection)
        {
            //Show Hide Train Selection
            if (What)
            {
                //Show
                for (int i = 0; i < TrainSelectionObjs.Length; i++)
                {
                    TrainSelectionObjs[i].SetActive(true);
                }
            }
            else
            {
                //Hide
                for (int i = 0; i < TrainSelectionObjs.Length; i++)
                {
                    TrainSelectionObjs[i].SetActive(false);
                }
            }
        }
    }


    //Opens settings page
    public void Btn_Settings_Pressed()
    {
        //Click SFX..
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();

        PanelSettings.SetActive(true);
    }

    //Share button pressed
    public void Btn_Share_Pressed()
    {
        //Click SFX..
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();
    }

    //More Apps button pressed
    public void Btn_MoreApps_Pressed()
    {
        //Click SFX..
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();
    }

    #region Sound / Music On and Off

    //Main Game UI
    public void Btn_SoundOn_Pressed()
    {
        //Click SFX..
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();

        // The MainMenuObjs enum values are used as indices into the MainMenuObjs array, so the
        // array order in the inspector must match the enum.
        MainMenuObjs[(int)Globals.MainMenuObjs.SoundOn].SetActive(true);
        MainMenuObjs[(int)Globals.MainMenuObjs.SoundOff].SetActive(false);

        //Sound
        AudioListener.volume = 1;
        PlayerPrefs.SetInt("SOUND", (int)Globals.SoundMusicOnOff.On);
        PlayerPrefs.Save();
    }

    public void Btn_SoundOff_Pressed()
    {
        //Click SFX..
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();

        MainMenuObjs[(int)Globals.MainMenuObjs.SoundOn].SetActive(false);
        MainMenuObjs[(int)Globals.MainMenuObjs.SoundOff].SetActive(true);

        //Sound
        AudioListener.volume = 0;
        PlayerPrefs.SetInt("SOUND", (int)Globals.SoundMusicOnOff.Off);
        PlayerPrefs.Save();
    }

    public void Btn_MusicOn_Pressed()
    {
        //Click SFX..
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();

        MainMenuObjs[(int)Globals.MainMenuObjs.MusicOn].SetActive(true);
        MainMenuObjs[(int)Globals.MainMenuObjs.MusicOff].SetActive(false);
        
        //Music
        Camera0.GetComponent<AudioSource>().UnPause();
        Camera1.GetComponent<AudioSource>().UnPause();
        Camera2.GetComponent<AudioSource>().UnPause();

        PlayerPrefs.SetInt("MUSIC", (int)Globals.SoundMusicOnOff.On);
        PlayerPrefs.Save();
    }

    public void Btn_MusicOff_Pressed()
    {
        //Click SFX..
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();

        MainMenuObjs[(int)Globals.MainMenuObjs.MusicOn].SetActive(false);
        MainMenuObjs[(int)Globals.MainMenuObjs.MusicOff].SetActive(true);

        //Music
        Camera0.GetComponent<AudioSource>().Pause();
        Camera1.GetComponent<AudioSource>().Pause();
        Camera2.GetComponent<AudioSource>().Pause();

        PlayerPrefs.SetInt("MUSIC", (int)Globals.SoundMusicOnOff.Off);
        PlayerPrefs.Save();
    }
	
    //	This function checks the Player Preference value for SOUND
	//	This will decide the value for SOUND image
	private void SoundCheck()
	{
        // Only the On and Off values are handled. Any other stored value leaves the buttons and
        // volume as they are.
        if (PlayerPrefs.GetInt("SOUND") == (int)Globals.SoundMusicOnOff.On)
		{
			//Show Background Image
			MainMenuObjs[(int)Globals.MainMenuObjs.SoundOn].SetActive(true);
			MainMenuObjs[(int)Globals.MainMenuObjs.SoundOff].SetActive(false);
			
			//Sound
			AudioListener.volume = 1;

		}
		else if (PlayerPrefs.GetInt("SOUND") == (int)Globals.SoundMusicOnOff.Off)
		{
			//Hide Background Image
			MainMenuObjs[(int)Globals.MainMenuObjs.SoundOn].SetActive(false);
			MainMenuObjs[(int)Globals.MainMenuObjs.SoundOff].SetActive(true);
			
			//Sound
			AudioListener.volume = 0;
		}
	}
	
    //	This function checks the Player Preference value for MUSIC
	//	This will decide the value for MUSIC image
	private void MusicCheck()
	{
        // Called from Start before Camera0's music plays, and again from Update once it starts,
        // because Pause has no lasting effect on a source that is not playing yet.
        if (PlayerPrefs.GetInt("MUSIC") == (int)Globals.SoundMusicOnOff.On)
		{
			//Show Background Image
			MainMenuObjs[(int)Globals.MainMenuObjs.MusicOn].SetActive(true);
			MainMenuObjs[(int)Globals.MainMenuObjs.MusicOff].SetActive(false);
			
			//Music
			Camera0.GetComponent<AudioSource>().UnPause();
            Camera1.GetComponent<AudioSource>().UnPause();
            Camera2.GetComponent<AudioSource>().UnPause();  

		}
		else if (PlayerPrefs.GetInt("MUSIC") == (int)Globals.SoundMusicOnOff.Off)
		{
			//Hide Background Image
			MainMenuObjs[(int)Globals.MainMenuObjs.MusicOn].SetActive(false);
			MainMenuObjs[(int)Globals.MainMenuObjs.MusicOff].SetActive(true);
			
			//Music
			Camera0.GetComponent<AudioSource>().Pause();
            Camera1.GetComponent<AudioSource>().Pause();
            Camera2.GetComponent<AudioSource>().Pause();
		}
	}
	
    //This function sets the initial state of Sound
	private void SoundInit()
	{
        // Sound defaults to On only when the key has never been saved. An existing Off is kept.
        if (!PlayerPrefs.HasKey("SOUND"))
        {
            PlayerPrefs.SetInt("SOUND", (int)Globals.SoundMusicOnOff.On);
            PlayerPrefs.Save();
        }
	}
	
	//This function sets the initial state of Music
	private void MusicInit()
	{
        if (!PlayerPrefs.HasKey("MUSIC"))
        {
            PlayerPrefs.SetInt("MUSIC", (int)Globals.SoundMusicOnOff.On);
            PlayerPrefs.Save();
        }
	}

    #endregion

    //Home btn
    public void Btn_Home_Pressed()
    {
        //Click SFX..
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();

        // Reloading this scene runs Start again, which resets CurrentTrain, SceneState and the
        // cameras.
        Application.LoadLevel(Globals.GameScreens.MainMenu.ToString());
    }

    //Buy Train On Btn Pressed
    public void Btn_BuyTrain_Pressed()
    {
        // Only trains 2 to 7 can be bought. For any other CurrentTrain the switch does nothing and
        // the miss sound plays.
        switch (CurrentTrain)
        {
            case 2:
                // Coins are checked before the price is subtracted, so COINS never goes below 0
                // here. With 500 coins and a price of 300, 200 remain.
                if (PlayerPrefs.GetInt("COINS") >= TrainPrice[1])
                {
                    TrainSelectionObjs[6].SetActive(false);
                    PlayerPrefs.SetInt("Train2", 1);

                    //Deduct Coins
                    PlayerPrefs.SetInt("COINS", PlayerPrefs.GetInt("COINS") - TrainPrice[1]);

                    //Set Level Top Score
                    Txt_TopScore.text = PlayerPrefs.GetInt("COINS").ToString();
                    Txt_TopScoreTrainSelect.text = PlayerPrefs.GetInt("COINS").ToString();
                    // One Save covers both the ownership flag and the new coin total, so both are
                    // written together.
                    PlayerPrefs.Save();

                    //Buy Train Sound
                    TrainBuy.GetComponent<AudioSource>().Play();

                    TrainBuyBool = true;

                    //Now show the next button
                    TrainSelectionObjs[3].SetActive(true);
                }
                break;
            case 3:
                if (PlayerPrefs.GetInt("COINS") >= TrainPrice[2])
                {
                    TrainSelectionObjs[6].SetActive(false);
                    PlayerPrefs.SetInt("Train3", 1);
                    //Deduct Coins
                    PlayerPrefs.SetInt("COINS", PlayerPrefs.GetInt("COINS") - TrainPrice[2]);

                    //Set Level Top Score
                    Txt_TopScore.text = PlayerPrefs.GetInt("COINS").ToString();
                    Txt_TopScoreTrainSelect.text = PlayerPrefs.GetInt("COINS").ToString();
                    PlayerPrefs.Save();

                    //Buy Train Sound
                    TrainBuy.GetComponent<AudioSource>().Play();

                    TrainBuyBool = true;

                    //Now show the next button
                    TrainSelectionObjs[3].SetActive(true);

                }
                break;
            case 4:
                if (PlayerPrefs.GetInt("COINS") >= TrainPrice[3])
                {
                    TrainSelectionObjs[6].SetActive(false);
                    PlayerPrefs.SetInt("Train4", 1);

                    //Deduct Coins
                    PlayerPrefs.SetInt("COINS", PlayerPrefs.GetInt("COINS") - TrainPrice[3]);

                    //Set Level Top Score
                    Txt_TopScore.text = PlayerPrefs.GetInt("COINS").ToString();
                    Txt_TopScoreTrainSelect.text = PlayerPrefs.GetInt("COINS").ToString();
                    PlayerPrefs.Save();

                    //Buy Train Sound
                    TrainBuy.GetComponent<AudioSource>().Play();

                    TrainBuyBool = true;
                    //Now show the next button
                    TrainSelectionObjs[3].SetActive(true);
                }
                break;
            case 5:
                if (PlayerPrefs.GetInt("COINS") >= TrainPrice[4])
                {
                    TrainSelectionObjs[6].SetActive(false);
                    PlayerPrefs.SetInt("Train5", 1);

                    //Deduct Coins
                    PlayerPrefs.SetInt("COINS", PlayerPrefs.GetInt("COINS") - TrainPrice[4]);

                    //Set Level Top Score
                    Txt_TopScore.text = PlayerPrefs.GetInt("COINS").ToString();
                    Txt_TopScoreTrainSelect.text = PlayerPrefs.GetInt("COINS").ToString();
                    PlayerPrefs.Save();

                    //Buy Train Sound
                    TrainBuy.GetComponent<AudioSource>().Play();

                    TrainBuyBool = true;

                    //Now show the next button
                    TrainSelectionObjs[3].SetActive(true);

                }
                break;
            case 6:
                if (PlayerPrefs.GetInt("COINS") >= TrainPrice[5])
                {
                    TrainSelectionObjs[6].SetActive(false);
                    PlayerPrefs.SetInt("Train6", 1);

                    //Deduct Coins
                    PlayerPrefs.SetInt("COINS", PlayerPrefs.GetInt("COINS") - TrainPrice[5]);

                    //Set Level Top Score
                    Txt_TopScore.text = PlayerPrefs.GetInt("COINS").ToString();
                    Txt_TopScoreTrainSelect.text = PlayerPrefs.GetInt("COINS").ToString();
                    PlayerPrefs.Save();

                    //Buy Train Sound
                    TrainBuy.GetComponent<AudioSource>().Play();

                    TrainBuyBool = true;

                    //Now show the next button
                    TrainSelectionObjs[3].SetActive(true);
                }
                break;
            case 7:
                if (PlayerPrefs.GetInt("COINS") >= TrainPrice[6])
                {
                    TrainSelectionObjs[6].SetActive(false);
                    PlayerPrefs.SetInt("Train7", 1);

                    //Deduct Coins
                    PlayerPrefs.SetInt("COINS", PlayerPrefs.GetInt("COINS") - TrainPrice[6]);

                    //Set Level Top Score
                    Txt_TopScore.text = PlayerPrefs.GetInt("COINS").ToString();
                    Txt_TopScoreTrainSelect.text = PlayerPrefs.GetInt("COINS").ToString();
                    PlayerPrefs.Save();

                    //Buy Train Sound
                    TrainBuy.GetComponent<AudioSource>().Play();

                    TrainBuyBool = true;

                    //Now show the next button
                    TrainSelectionObjs[3].SetActive(true);
                }
                break;
        } //End of switch

        //Play Sound
        if (TrainBuyBool == false)
        {
            TrainBuyMiss.GetComponent<AudioSource>().Play();
            TrainBuyBool = false;
        }
        else
        {
            TrainBuy.GetComponent<AudioSource>().Play();
            TrainBuyBool = false;
        }
    }

    //Close Settings..
    public void Btn_SettingsClose_Pressed()
    {
        //Click SFX..
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();

        PanelSettings.SetActive(false);
    }

    //Increase Sound Volume..
    public void ChangeSoundVolume(float Vol)
    {
        // Rounds the slider value to one decimal, so 0.73 becomes 0.7 and the volume moves in
        // steps of 0.1.
        AudioListener.volume = (float)System.Math.Round(Vol, 1);
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();
    }

    //Show Panel Quit
    public void Btn_Quit_Pressed()
    {
        //Click SFX..
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();

        PanelQuit.SetActive(true);
    }

    public void Btn_QuitNo_Pressed()
    {
        //Click SFX..
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();

        PanelQuit.SetActive(false);
    }

    public void Btn_QuitYes_Pressed()
    {
        //Click SFX..
        ButtonClickAudioGO.GetComponent<AudioSource>().Play();

        Application.Quit();
    }

}
