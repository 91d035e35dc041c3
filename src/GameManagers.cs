/*
 * Runs one gameplay round, from spawning the bus to picking up and dropping off passengers and
 * paying the reward. Start reads the saved level index and mode from PlayerPrefs, spawns the
 * chosen vehicle, binds passenger paths, and enables either LevelHandler (mode 1) or LimitLess to
 * place the stops. EnterBus and ExtiBus start the passengers' spline walks, then PlayButtonShow
 * waits fixed delays, closes the door, and either shows the resume button or calls MissionHolder
 * and freezes time. ResumeGame and ResumeGameAfterPassangerDrop fade the screen through LateCall,
 * release the paused vehicle and move the bus station to the next point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EVP;
using SWS;
public class GameManagers : MonoBehaviour
{
    /// <summary>
    /// Indexed by the saved level index in NextLevel, so that index must stay below 20.
    /// </summary>
    [HideInInspector]
    public int[] Level_RemainingXP = new int[20];
    /// <summary>
    /// Static handle to the running instance, assigned near the end of Start.
    /// </summary>
    public static GameManagers GameIns;  //refrence variable


    /// Buttons ///
    public GameObject EnterButton;
    public GameObject ExitButton;
    public GameObject CameraSwitches;
    public GameObject ResumeButton;
    public GameObject MiniMap;
    public RectTransform Blackscreen;
    public Image ParkingImage;
    public GameObject ResumeAfter;
    public GameObject Passenger;
    public GameObject[] Emojies;
    public GameObject Emojie;
    public GameObject MissionCompletePanel;
    public GameObject MissionFailed;
    public GameObject MissionFailedTime;
    public GameObject PausePanel;
    public bool timeover;
    public GameObject NextLevelButton;
    public GameObject Vehicle_SpwanPoint;
    public GameObject[] PassangerSelection;
    ///////////////////////

    public Transform[] Vehicals;
    public int Level_XP;     //Level_XP for UI Txt
    public int[] Total_XP;         //Level_Total_XP for UI Txt
    [HideInInspector]
    public Transform PassengerClone;

    [HideInInspector]
    public bool PassangerPick;
    [HideInInspector]
    public bool PassangerDrop;
    [HideInInspector]
    public GameObject BusStation_Ins;
    /// <summary>
    /// Read by DoorAnimation: OpenGate true opens the door and CloseGate false closes it.
    /// PlayButtonShow sets both to false before each call.
    /// </summary>
    private bool CloseGate = true;
    private bool OpenGate;
    /// <summary>
    /// Offset added to the station that WaitNewBusStopPos places at the pick marker.
    /// </summary>
    private Vector3 BusStopNewPos = new Vector3(-1.2f, 0, -6.43f);
    /// <summary>
    /// Resume and ResumeGameAfter choose which branch PlayButtonShow runs. EnterBus sets the first
    /// and ExtiBus the second.
    /// </summary>
    private bool Resume;
    private bool ResumeGameAfter;   //For resuming Levels
    /// <summary>
    /// Cycles 1 to 4 in CameraSwitch. It starts at 1, so the first press moves the camera to
    /// CameraNewPosition[1].
    /// </summary>
    private int CameraPreset = 1;
    [HideInInspector]
    public int ModeSelection;
    [HideInInspector]
    public bool Levels;
    private int ExitPassengerIndex;
    [HideInInspector]
    public int Nextlevel;

    [HideInInspector]
    public GameObject m_MyPlayer;
    private int speedx = 2;
    public Text Total_HitCount;     //For Checking Total Health
    public Text XP;
    public Text LevelTotal_XP;
    /// <summary>
    /// MissionHolder pays only while this is true. PlayButtonShow clears it after the payout, and
    /// NextLevel sets it again.
    /// </summary>
    private bool StopEarn = true;
    public Text LevelTotalAnimation;
    public Text TotalEarningText;   //Earning Text
    public Text TotalEarning;
    public Text SelectedLevelText;      //For Selected_level test
    public Animator XpAnimation;    //Animater Playing
    public GameObject Levelno;
    public GameObject RestButton;
    public Text Kmh;    //For speed Indicator
    [HideInInspector]
    public int TotalXpGet;     //Temp value for total xp Add
    [HideInInspector]
    public int temp_value;
    private int Selected_Level;
    /// <summary>
    /// Countdown length for each level, indexed by the saved level index in TimeController.
    /// </summary>
    public int[] timeControl;
    private int LevelTime;      //Increase time according to level
    private Text timer;
    public Image XPBar;
    private GameObject cameras;
    public AudioSource DoorOpen;
    public AudioSource DoorClose;
    public AudioSource LevelComplete;
    private int SelectedLevelNo;


    void Start()
    {
        timeover = false;
        // Selected_Levels is stored zero-based, so index 0 is shown as level 1.
        Selected_Level = PlayerPrefs.GetInt("Selected_Levels");    //selected Levels
        SelectedLevelNo = PlayerPrefs.GetInt("Selected_Levels") + 1;
        SelectedLevelText.text = SelectedLevelNo.ToString();
        // The camera controller must be found before VehicalSpawner assigns its target. The
        // vehicle must exist before PassangerHold reads the paths from m_MyPlayer's PickAndDrop.
        cameras = GameObject.Find("Camera Controller");
        VehicalSpawner();   //Instantiate Vehicale
        PassangerHold();
        ModeSelection = PlayerPrefs.GetInt("Mode_Selection");
        if (ModeSelection == 1)
        {
            GetComponent<LevelHandler>().enabled = true;
            Levels = true;

        }
        else
        {
            Levels = false;
            GetComponent<LimitLess>().enabled = true;
            TotalEarningText.gameObject.SetActive(false);
            Levelno.SetActive(false);
        }
        GameIns = this;
        TimeController();   //TimeSelection
    }


    void Update()
    {
        // The cast truncates toward zero. For example, 37.8 shows 37, and -3.2 becomes -3, which
        // fails the check and shows 0.
        int speed = (int)VehicleTelemetry.VehicleTele_ins.target.speed;     //Speed indicator if speed is greater than 0 convert the digits to text and display
        if (speed > 0)
        {
            Kmh.text = speed.ToString();
        }
        else
        {
            Kmh.text = 0.ToString();
        }

    }
    public void EnterBus()          //Picrk Passanger
    {
        // Each passenger in PickAndDrop's list gets its boarding call. The button hide, the flag
        // and the PlayButtonShow start run in the same pass.
        for (int i = 0; i <= PickAndDrop.PickAndDrop_ins.Passanger.Length - 1; i++)
        {
            PickAndDrop.PickAndDrop_ins.Passanger[i].GetComponent<splineMove>().EnterPassengerBus();
            EnterButton.SetActive(false);
            Resume = true;
            StartCoroutine(PlayButtonShow());

        }
    }
    public void ExtiBus()           //Drop Passanger
    {
        for (int i = 0; i <= PickAndDrop.PickAndDrop_ins.Passanger.Length - 1; i++)
        {
            PickAndDrop.PickAndDrop_ins.Passanger[i].GetComponent<splineMove>().ExitPassengerBus();
            // After the loop this holds the last passenger index.
            ExitPassengerIndex = i;
            ResumeGameAfter = true;
            StartCoroutine(PlayButtonShow());
            ExitButton.SetActive(false);
        }
    }
    /// <summary>
    /// Each branch fades the screen and waits one second, which is when the fade is fully black. It
    /// then releases the paused rigidbody and turns the follow camera back on. The pick branch runs
    /// before the drop check, so with both flags set the coroutine takes about two seconds.
    /// WaitForSeconds follows Time.timeScale.
    /// </summary>
    IEnumerator LateCall()      //Passanger Pick and Drop
    {
        if (PassangerPick == true)
        {
            FadInFadOut();
            ResumeButton.SetActive(false);
            yield return new WaitForSeconds(1);
            RigidbodyPause.Rigid_ins.pause = false;
            PickAndDrop.PickAndDrop_ins.Camera1.GetComponent<VehicleCameraController>().enabled = true;
            PassangerPick = false;
        }
        if (PassangerDrop == true)
        {
            FadInFadOut();
            yield return new WaitForSeconds(1);
            RigidbodyPause.Rigid_ins.pause = false;
            PickAndDrop.PickAndDrop_ins.Camera1.GetComponent<VehicleCameraController>().enabled = true;
            MissionCompletePanel.SetActive(false);
            NextLevelButton.SetActive(true);

            PassangerDrop = false;
        }
    }
    IEnumerator WaitNewBusStopPos() //For PickAndDrop Point Change
    {
        if (Levels)
        {
            // After the one-second wait, the station is spawned at the pick marker and the marker
            // is destroyed. The mode flag picks which handler supplies both.
            yield return new WaitForSeconds(1);
            BusStation_Ins = Instantiate(LevelHandler.LevelHandler_ins.BusStation, LevelHandler.LevelHandler_ins.PickPassangerPoint.transform.position, LevelHandler.LevelHandler_ins.PickPassangerPoint.transform.rotation);
            BusStation_Ins.transform.position += BusStopNewPos;
            Destroy(LevelHandler.LevelHandler_ins.PickPassangerPoint);
        }
        else
        {
            yield return new WaitForSeconds(1);
            BusStation_Ins = Instantiate(LimitLess.LimitLess_ins.BusStation, LimitLess.LimitLess_ins.PickPassangerPoint.transform.position, LimitLess.LimitLess_ins.PickPassangerPoint.transform.rotation);
            BusStation_Ins.transform.position += BusStopNewPos;
            Destroy(LimitLess.LimitLess_ins.PickPassangerPoint);
        }

    }
    public void ResumeGame()     //Passanger Pick and Level_XP add
    {
        PassangerPick = true;
        // LateCall checks PassangerPick and yields before PassangerDrop is set below. Once its
        // one-second wait ends, it goes on to run the drop branch as well, which hides the
        // complete panel and shows the next-level button.
        StartCoroutine(LateCall());
        EnterButton.SetActive(false);
        CameraSwitches.SetActive(false);
        GameIns.RestButton.SetActive(true);
        if (Levels)
        {
            LevelHandler.LevelHandler_ins.DropPassangerSpwanPoint();
            StartCoroutine(WaitNewBusStopPos());
            // This runs before WaitNewBusStopPos finishes its wait, so it destroys the previous
            // station, not the one the coroutine is about to create.
            Destroy(BusStation_Ins);

        }
        else
        {
            LimitLess.LimitLess_ins.DropPassangerSpwanPoint();
            StartCoroutine(WaitNewBusStopPos());
            Destroy(BusStation_Ins);

        }
        PassangerDrop = true;
       

    }
    public void ResumeGameAfterPassangerDrop()
    {
        // Resets reverse on children 0 to 7, so Passenger needs at least eight children.
        for (int i = 0; i <= 7; i++)
        {
            Passenger.transform.GetChild(i).GetComponent<splineMove>().reverse = false;
        }
        // PassangerDrop is set before LateCall starts, so its drop branch runs. PassangerPick is
        // set only after LateCall has passed its pick check.
        PassangerDrop = true;
        StartCoroutine(LateCall()); //Passanger Drop and Level_XP add

        ExitButton.SetActive(false);
        PassangerPick = true;
        GameIns.RestButton.SetActive(true);

        if (Levels)
        {
            Destroy(BusStation_Ins);
            // RandomParkingPoint still holds the drop point chosen by the earlier
            // DropPassangerSpwanPoint. PickPassnagerSpanwPoint then moves it to the pick point for
            // the level index MissionHolder just saved.
            BusStation_Ins = Instantiate(LevelHandler.LevelHandler_ins.BusStation, LevelHandler.LevelHandler_ins.RandomParkingPoint.position, LevelHandler.LevelHandler_ins.RandomParkingPoint.rotation);
            BusStation_Ins.transform.position += LevelHandler.LevelHandler_ins.BusStopPos;
            LevelHandler.LevelHandler_ins.PickPassnagerSpanwPoint();
            LevelHandler.LevelHandler_ins.PickPassangerPoint.SetActive(true);
            Destroy(LevelHandler.LevelHandler_ins.DropPassangerPoint);
        }

        else
        {
            Destroy(BusStation_Ins);
            BusStation_Ins = Instantiate(LimitLess.LimitLess_ins.BusStation, LimitLess.LimitLess_ins.RandomParkingPoint.position, LimitLess.LimitLess_ins.RandomParkingPoint.rotation);
            BusStation_Ins.transform.position += LimitLess.LimitLess_ins.BusStopPos;
            LimitLess.LimitLess_ins.PickPassnagerSpanwPoint();
            LimitLess.LimitLess_ins.PickPassangerPoint.SetActive(true);
            Destroy(LimitLess.LimitLess_ins.DropPassangerPoint);
        }
        // Detaches the group. In level mode, LevelHandler.LateOn parents it to the new pick marker
        // one second later.
        Passenger.transform.parent = null;
        CameraSwitches.SetActive(false);

    }

    /// <summary>
    /// The pick branch waits 9 s, closes the door and shows the resume button 5 s later, 14 s in
    /// total. The drop branch waits 8 s, closes the door and calls MissionHolder 6 s later. All
    /// waits use scaled time.
    /// </summary>
    IEnumerator PlayButtonShow()    //for wait 
    {
        if (Resume == true)
        {
            yield return new WaitForSeconds(9);     //for show up resume button
            CloseGate = false;
            OpenGate = false;
            DoorAnimation();
            yield return new WaitForSeconds(5);
            ResumeButton.SetActive(true);
            Resume = false;


        }

        if (ResumeGameAfter == true)
        {
            yield return new WaitForSeconds(8);     //Exit Bus
            CloseGate = false;
            OpenGate = false;
            DoorAnimation();
            yield return new WaitForSeconds(6);
            MissionHolder();     //After final passangerDrop work this funcion
            // With StopEarn cleared, any later MissionHolder call does nothing until NextLevel
            // sets it again.
            StopEarn = false;
            // Freezes scaled-time waits and physics until NextLevel sets the scale back to 1.
            Time.timeScale = 0;
            ResumeGameAfter = false;
            CameraSwitches.SetActive(false);

        }
    }
    void DisableBlackScreen()
    {
        PickAndDrop.PickAndDrop_ins.blackScreen.gameObject.SetActive(false);
    }
    /// <summary>
    /// Fades blackScreen to opaque over 1 s, then back to clear over the next 1 s starting at the 1
    /// s mark, and hides it at 2 s.
    /// </summary>
    public void FadInFadOut()
    {
        PickAndDrop.PickAndDrop_ins.blackScreen.gameObject.SetActive(true);
        LeanTween.alpha(PickAndDrop.PickAndDrop_ins.blackScreen, 1, 1);
        LeanTween.alpha(PickAndDrop.PickAndDrop_ins.blackScreen, 0, 1).setDelay(1);
        Invoke("DisableBlackScreen", 2);
    }
    /// <summary>
    /// With the default flags (OpenGate false, CloseGate true) neither branch runs. After
    /// PlayButtonShow sets both to false, only the close branch runs.
    /// </summary>
    public void DoorAnimation()     //Door Open
    {
        if (OpenGate == true)
        {
            PickAndDrop.PickAndDrop_ins.door.SetBool("Open", true);
            Debug.Log("OpenGate" + OpenGate);
        }
        if (CloseGate == false)
        {
            // The close sound plays 2.5 s after the animator bools are cleared.
            StartCoroutine(DoorCloseSoundWait());
            PickAndDrop.PickAndDrop_ins.door.SetBool("Close", false);
            PickAndDrop.PickAndDrop_ins.door.SetBool("Open", false);
            OpenGate = false;

            Debug.Log("CloseGate" + CloseGate);
        }
    }
    public void CameraSwitch()      //Imn Game camera rotation
    {
        // Presses map 1 to [1], 2 to [2], 3 to [3] and 4 to [0], then wrap to 1. CameraNewPosition
        // therefore needs at least four entries.
        switch (CameraPreset)
        {
            case 1:
                PickAndDrop.PickAndDrop_ins.Camera1.transform.position = PickAndDrop.PickAndDrop_ins.CameraNewPosition[1].transform.position;
                PickAndDrop.PickAndDrop_ins.Camera1.transform.rotation = PickAndDrop.PickAndDrop_ins.CameraNewPosition[1].transform.rotation;
                CameraPreset++;
                break;
            case 2:
                PickAndDrop.PickAndDrop_ins.Camera1.transform.position = PickAndDrop.PickAndDrop_ins.CameraNewPosition[2].transform.position;
                PickAndDrop.PickAndDrop_ins.Camera1.transform.rotation = PickAndDrop.PickAndDrop_ins.CameraNewPosition[2].transform.rotation;
                CameraPreset++;
                break;
            case 3:
                PickAndDrop.PickAndDrop_ins.Camera1.transform.position = PickAndDrop.PickAndDrop_ins.CameraNewPosition[3].transform.position;
                PickAndDrop.PickAndDrop_ins.Camera1.transform.rotation = PickAndDrop.PickAndDrop_ins.CameraNewPosition[3].transform.rotation;
                CameraPreset++;
                break;
            case 4:
                PickAndDrop.PickAndDrop_ins.Camera1.transform.position = PickAndDrop.PickAndDrop_ins.CameraNewPosition[0].transform.position;
                PickAndDrop.PickAndDrop_ins.Camera1.transform.rotation = PickAndDrop.PickAndDrop_ins.CameraNewPosition[0].transform.rotation;
                CameraPreset = 1;
                break;
        }
    }
    public void PassangerHold()         //Select Passanger Spawn Point
    {
        for (int i = 0; i < PassangerSelection.Length; i++)
        {
            // Takes the first child of each of Passenger's first PassangerSelection.Length
            // children.
            PassangerSelection[i] = Passenger.transform.GetChild(i).GetChild(0).gameObject;
        }

        // With int bounds the maximum is excluded, so ran is 1 to Length-1. Indices 2 up to ran-1
        // are hidden: with Length 8 and ran 5, indices 2, 3 and 4 are hidden, and ran 1 or 2 hides
        // none.
        int ran = UnityEngine.Random.Range(1, PassangerSelection.Length);
        for (int i = 0; i < PassangerSelection.Length; i++)
        {
            if (i > 1 && i < ran)
            {
                PassangerSelection[i].SetActive(false);
            }
            // Each walker's splineMove gets the path at the same index in the player's
            // PickAndDrop.Paths.
            PassangerSelection[i].transform.parent.GetComponent<splineMove>().pathContainer = m_MyPlayer.GetComponent<PickAndDrop>().Paths[i].GetComponent<PathManager>();
        }
    }
    public void NextLevel()         //For moving next Level
    {
        
        // Any failure from the banner call is ignored, so the level change still goes ahead.
        try
        {
            AdCallingHelper.AdCallingHelper_ins.HideBigBanner();
        }
        catch
        {
        }

        // Shows every passenger again before PassangerHold hides a new random range.
        for (int i = 0; i <= PassangerSelection.Length - 1; i++)
        {
            PassangerSelection[i].SetActive(true);
        }

        if (Levels)
        {
            StopEarn = true;
            // Time must run again before ResumeGameAfterPassangerDrop starts LateCall, whose waits
            // use scaled time.
            Time.timeScale = 1;
            // Start on index 2 with 3 unlocked: MissionHolder saves 3 and unlocks 4, so 3 < 4 and
            // the label goes from 3 to 4.
            if (PlayerPrefs.GetInt("Selected_Levels") < PlayerPrefs.GetInt("UnlockedLevel"))
            {
                Debug.Log("Selected_level :" + PlayerPrefs.GetInt("Selected_Levels"));
                if (PlayerPrefs.GetInt("Selected_Levels") != 20)
                {
                    SelectedLevelNo = SelectedLevelNo + 1;
                    Debug.Log("Selected Level No" + SelectedLevelNo);
                    SelectedLevelText.text = SelectedLevelNo.ToString();
                }
            }
            MissionCompletePanel.SetActive(false);
            ResumeGameAfterPassangerDrop();
        }
        else
        {
            StopEarn = true;
            Time.timeScale = 1;
            MissionCompletePanel.SetActive(false);
            ResumeGameAfterPassangerDrop();
        }
        PlayerPrefs.SetInt("Total_XP", PlayerPrefs.GetInt("Total_XP") + PlayerPrefs.GetInt("XP"));
        // Uses the index MissionHolder already advanced. That index must be in range for
        // Level_RemainingXP, Total_XP and timeControl.
        Level_RemainingXP[PlayerPrefs.GetInt("Selected_Levels")] = 0;
        XP.text = Level_XP.ToString(); //UI Design
        temp_value = Total_XP[PlayerPrefs.GetInt("Selected_Levels")];
        PassangerHold();
        ScoreChecker.Score_ins.m_Emojis.SetActive(false);
        ScoreChecker.Score_ins.Health = 100;        //Start health
        ScoreChecker.Score_ins.Emojis[0].SetActive(true);
        ScoreChecker.Score_ins.Emojis[1].SetActive(false);
        ScoreChecker.Score_ins.Emojis[2].SetActive(false);
        ScoreChecker.Score_ins.Emojis[3].SetActive(false);
        ScoreChecker.Score_ins.m_HitCount = 0;
        Total_HitCount.text = "0";

        // Loads the new level's countdown before StopTime is cleared below.
        TimeController();
        // Every round restarts at 5000 XP with a full bar, and ScoreChecker's CurrentNos is set to
        // match.
        Level_XP = 5000;
        LevelTotal_XP.text = Level_XP.ToString();   /////UI.Texts
        XP.text = Level_XP.ToString();
        LevelTotalAnimation.text = temp_value.ToString();
        ScoreChecker.Score_ins.CurrentNos = Level_XP;
        XPBar.fillAmount = 1;
        TimeCountDown.TimeCountDown_Instance.StopTime = false;
    }

    public void RestartLevel()      //for restart button
    {
        AdCallingHelper.AdCallingHelper_ins.HideBigBanner();        //Banner Ads
        // The scene loads at the end of the frame, so the lines after this still run. Time scale
        // and audio pause are global, so their values carry into the reloaded scene.
        SceneManager.LoadScene("GamePlay");
        Time.timeScale = 1;
        AudioListener.pause = false;

    }

    public void BackToLevelSelection()  //Level_Selection senerio
    {
        SceneManager.LoadScene("Level_Selection");
    }

    public void PauseMenu()         //For On Pause Menu
    {
        // ResumePanel undoes the time and audio freeze.
        Time.timeScale = 0;
        PausePanel.SetActive(true);
        AudioListener.pause = true;

        AdLoadWarning.Instance.CallAdWarning(AdsMainManagerController.AdType.SELECTION);



    }

    public void ResumePanel()       //For Resume Button
    {
        AdCallingHelper.AdCallingHelper_ins.HideBigBanner();
        AdsManagerMainMenu.instance.request_smart_banner();

        Time.timeScale = 1;
        PausePanel.SetActive(false);
        AudioListener.pause = false;

    }


    public void MainMenu()
    {
        AdCallingHelper.AdCallingHelper_ins.HideBigBanner();
        SceneManager.LoadScene("MainMenu");
    }

    public void VehicalSpawner()    // for Vehicale Selection
    {

        // VehicleSelection.activeObjectIdx must be a valid index into Vehicals. The copy appears
        // at the prefab's own position and is moved to the spawn point below.
        m_MyPlayer = Instantiate(Vehicals[VehicleSelection.activeObjectIdx]).gameObject;
        // The camera, minimap and speed readout all target the new vehicle.
        cameras.GetComponent<EVP.VehicleCameraController>().target = m_MyPlayer.transform;
        MiniMap.GetComponent<bl_MiniMap>().m_Target = m_MyPlayer.gameObject;
        VehicleTelemetry.VehicleTele_ins.target = m_MyPlayer.GetComponent<VehicleController>(); //To find target location in scene for speedIndicator
        m_MyPlayer.transform.position = Vehicle_SpwanPoint.transform.position;
    }
    /// <summary>
    /// Grants the reward only while StopEarn is true. An empty XP bar counts as a failure. On
    /// success it earns 4000 to 4999 and, in level mode, advances the saved level.
    /// </summary>
    public void MissionHolder()     //After drop last passanager where is final eraning earn and for level complete and go next level panel
    {
        if (StopEarn == true)
        {
            if (GameIns.XPBar.fillAmount <= 0)
            {
                MissionFaileds();
            }

            else
            {
                int value = UnityEngine.Random.Range(4000, 5000);
                TotalEarning.text = value.ToString();
                PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") + value);    //Earning game total price
                // Endless rounds leave the level progress as it is.
                if (Levels)
                {
                    PlayerPrefs.SetInt("Selected_Levels", PlayerPrefs.GetInt("Selected_Levels") + 1);   //Selected level 
                    // Unlocks only when the new index reaches the unlocked count. Replaying index
                    // 0 with 4 unlocked saves 1 and leaves 4.
                    if (PlayerPrefs.GetInt("UnlockedLevel") <= PlayerPrefs.GetInt("Selected_Levels"))   //For Level up Unlock
                    {
                        PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);  // unlock next level
                    }
                    // Keeps LevelHandler on the new index for the next PickPassnagerSpanwPoint.
                    LevelHandler.LevelHandler_ins.SelectedLevel = PlayerPrefs.GetInt("Selected_Levels");
                }
                Debug.Log("Selected Level Resume button :" + PlayerPrefs.GetInt("Selected_Levels"));
                LevelComplete.Play();
                MissionCompletePanel.SetActive(true);

                try
                {
                    AdLoadWarning.Instance.CallAdWarning(AdsMainManagerController.AdType.GP);
                }
                catch
                {
                }


            }
        }

    }

    /// <summary>
    /// Freezes time after showing the panel. MissionFailedDueTime instead leaves the time scale as
    /// it is and sets timeover.
    /// </summary>
    public void MissionFaileds()
    {
        MissionFailed.SetActive(true);

        AdLoadWarning.Instance.CallAdWarning(AdsMainManagerController.AdType.GP);
        Time.timeScale = 0;    //Game pause

    }
    public void TimeController()
    {
        // timeControl needs an entry for every level index that can be saved.
        LevelTime = timeControl[PlayerPrefs.GetInt("Selected_Levels")];
        TimeCountDown.TimeCountDown_Instance.totalTime = LevelTime;
    }
    public void MissionFailedDueTime()
    {
        timeover = true;
        MissionFailedTime.SetActive(true);
        AdLoadWarning.Instance.CallAdWarning(AdsMainManagerController.AdType.GP);
    }

    public void Vehicle_PositionRest()
    {
        // Shifts the vehicle 2 units along x and 2 up, keeping z and rotation.
        m_MyPlayer.transform.position = new Vector3(m_MyPlayer.transform.position.x + 2, m_MyPlayer.transform.position.y + 2, m_MyPlayer.transform.position.z);
    }

    IEnumerator DoorCloseSoundWait()    //Door And Sound Closing or opening
    {
        yield return new WaitForSeconds(2.5f);
        DoorClose.Play();
    }
}
