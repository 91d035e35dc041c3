/*
 * Runs the timed park at pickup ("Park") and drop ("BusStop") triggers. While the bus stays inside
 * such a trigger, Update fills a UI bar each frame, and leaving the trigger resets it. When the
 * bar fills, it fades the screen, shows buttons and starts CameraPositionRest. After a second,
 * that coroutine snaps the bus onto the current random point, taken from LevelHandler or LimitLess
 * depending on GameManagers.Levels, fixes the camera, reparents the passenger or bus station and
 * opens the door. Finishing the pickup turns DamageDetector on for ScoreChecker, and finishing the
 * drop turns it off and stops the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using EVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PickAndDrop : MonoBehaviour
{
    public Image FilledImage;
    float filledAmount;
    bool Park;
   [HideInInspector] public bool BusStop;

    float CurrentAmount;

    public RectTransform blackScreen;

    public Animator door;

    public Transform[] CameraNewPosition;

    [HideInInspector]
    public GameObject[] Passanger;

    private bool CloseGate = true;

    public static PickAndDrop PickAndDrop_ins;
    [HideInInspector]
    public GameObject Camera1;

    bool OpenGate;

    bool ParkPoint;

    [HideInInspector]
    public bool DropPoint;

    [HideInInspector]
    public bool DamageDetector;
    int SelectedLevel;
    public GameObject[] Paths;

    private void Awake()
    {
        PickAndDrop_ins = this;
    }

    void Start()
    {
        // Inspector references left empty fall back to the ones held by GameManagers.
        if (!blackScreen)
        {
            blackScreen = GameManagers.GameIns.Blackscreen;
        }
        if (!FilledImage)
        {
            FilledImage = GameManagers.GameIns.ParkingImage;
        }
        
        
        // Found by name; if no object has this name, Camera1 is null and CameraPositionRest cannot
        // use it.
        Camera1 =GameObject.Find("Camera Controller");
        SelectedLevel=PlayerPrefs.GetInt("Selected_Levels");
        
    }

    void wait()
    {
        GameManagers.GameIns.PassangerHold();

    }
    void Update()
    {
        if (Park)
        {
            // A fixed 0.016 per frame, not scaled by deltaTime, so the bar passes 1 on the 63rd
            // frame, about 1.05 s at 60 fps and longer at lower frame rates.
            CurrentAmount = (filledAmount = filledAmount + 0.016f);
            FilledImage.fillAmount = CurrentAmount;

            if (FilledImage.fillAmount >= 1f)
            {
                FilledImage.fillAmount = 0f;

                FadInFadOut();
                GameManagers.GameIns.EnterButton.SetActive(true);
                GameManagers.GameIns.CameraSwitches.SetActive(true);
                Park = false;
                // ParkPoint must be set before the coroutine starts, because it selects the pickup
                // branch there.
                ParkPoint = true;
                StartCoroutine(CameraPositionRest());
                // From here on, ScoreChecker charges for collisions while the passenger is aboard.
                DamageDetector = true;
                filledAmount = 0;
                GameManagers.GameIns.RestButton.SetActive(false);
            }
        }
        
        
        if (BusStop)
        {
            CurrentAmount = (filledAmount = filledAmount + 0.016f);
            FilledImage.fillAmount = CurrentAmount;

            if (FilledImage.fillAmount >= 1f)
            {
                FilledImage.fillAmount = 0f;

                FadInFadOut();
                GameManagers.GameIns.ExitButton.SetActive(true);
                GameManagers.GameIns.CameraSwitches.SetActive(true);
                // DropPoint selects the drop branch in CameraPositionRest, so it is set before the
                // coroutine starts.
                DropPoint = true;
                StartCoroutine(CameraPositionRest());
                DamageDetector = false;
                filledAmount = 0;
                BusStop = false;
                GameManagers.GameIns.RestButton.SetActive(false);
                // Halts TimeCountDown, so the drop cannot fail on time once it is complete.
                TimeCountDown.TimeCountDown_Instance.StopTime = true;
            }
        }
        

        
    }

    private void OnTriggerEnter(Collider cs)
    {

        // The two tags are checked separately, and each sets only its own flag.
        if (cs.gameObject.tag == "Park")
        {
            Park = true;
        }
        if (cs.gameObject.tag == "BusStop")
        {
            BusStop = true;

            
        }

        

    }
    private void OnTriggerExit(Collider cs)
    {
        if (cs.gameObject.tag == "Park")
        {
            Park = false;
            // Leaving the trigger clears all progress, so coming back starts the fill from zero.
            FilledImage.fillAmount = 0;
            filledAmount = 0;

        }
        if (cs.gameObject.tag == "BusStop")
        {
            BusStop = false;
            FilledImage.fillAmount = 0;
            filledAmount = 0;

        }
    }

    void DisableBlackScreen()
    {
        blackScreen.gameObject.SetActive(false);
    }

    public void FadInFadOut()
    {

        blackScreen.gameObject.SetActive(true);
        // Fades to opaque over 1 s, then back to clear over 1 s after a 1 s delay. The object is
        // disabled at 2.1 s, just after the second fade ends.
        LeanTween.alpha(blackScreen, 1f, 1f);
        LeanTween.alpha(blackScreen, 0, 1).setDelay(1);
        Invoke("DisableBlackScreen", 2.1f);
        
    }

    IEnumerator CameraPositionRest()
    {
        // If both flags are set, both branches run in one call, each after its own one-second
        // wait.
        if(ParkPoint)
        {

            ScoreChecker.Score_ins.m_Emojis.SetActive(true);
            yield return new WaitForSeconds(1);
            // The vehicle camera controller is disabled first, so it does not override the fixed
            // camera pose set below.
            Camera1.GetComponent<VehicleCameraController>().enabled = false;
            if(GameManagers.GameIns.Levels)
            {
                this.gameObject.transform.position = LevelHandler.LevelHandler_ins.RandomParkingPoint.position;
                this.gameObject.transform.rotation = LevelHandler.LevelHandler_ins.RandomParkingPoint.rotation;
                // Parenting the passenger to the bus makes it ride along, while the bus station is
                // detached to stay in place.
                LevelHandler.LevelHandler_ins.Passenger.transform.parent = this.gameObject.transform;
                LevelHandler.LevelHandler_ins.BusStation.transform.parent = null;
                LevelHandler.LevelHandler_ins.PickPassangerPoint.SetActive(false);
                

            } else
            {
                this.gameObject.transform.position = LimitLess.LimitLess_ins.RandomParkingPoint.position;
                this.gameObject.transform.rotation = LimitLess.LimitLess_ins.RandomParkingPoint.rotation;
                LimitLess.LimitLess_ins.Passenger.transform.parent = this.gameObject.transform;
                LimitLess.LimitLess_ins.BusStation.transform.parent = null;
                LimitLess.LimitLess_ins.PickPassangerPoint.SetActive(false);


            }
            
            
            
            Camera1.transform.position= CameraNewPosition[0].position;
            Camera1.transform.rotation = CameraNewPosition[0].rotation;
            
            RigidbodyPause.Rigid_ins.pause = true;
            // Stores every object tagged "Player" that exists at this moment.
            Passanger = GameObject.FindGameObjectsWithTag("Player");
            

            OpenGate = true;
            // Opens the door and schedules the door sound 1.2 s later through SoundWait.
            DoorAnimation();
            door.SetBool("Open", true);
            door.SetBool("Close", true);
            
            ParkPoint = false;
        }
        if (DropPoint)
        {
            yield return new WaitForSeconds(1);
            Camera1.GetComponent<VehicleCameraController>().enabled = false;
            if(GameManagers.GameIns.Levels)
            {
                this.gameObject.transform.position = LevelHandler.LevelHandler_ins.RandomParkingPoint.position;
                this.gameObject.transform.rotation = LevelHandler.LevelHandler_ins.RandomParkingPoint.rotation;
                // The bus station is attached to GameManagers' passenger object, which is then
                // detached from the bus further down, so both stay at the drop point.
                LevelHandler.LevelHandler_ins.BusStation.transform.parent = GameManagers.GameIns.Passenger.transform;
                LevelHandler.LevelHandler_ins.DropPassangerPoint.SetActive(false);

            } else
            {

                this.gameObject.transform.position = LimitLess.LimitLess_ins.RandomParkingPoint.position;
                this.gameObject.transform.rotation = LimitLess.LimitLess_ins.RandomParkingPoint.rotation;
                LimitLess.LimitLess_ins.BusStation.transform.parent = GameManagers.GameIns.Passenger.transform;
                LimitLess.LimitLess_ins.DropPassangerPoint.SetActive(false);

            }

           
            
            Camera1.transform.position = CameraNewPosition[0].position;
            Camera1.transform.rotation = CameraNewPosition[0].rotation;
           
            RigidbodyPause.Rigid_ins.pause = true;
            GameManagers.GameIns.Passenger.transform.parent = null;
          
            OpenGate = true;
            DoorAnimation();
            door.SetBool("Open", true);
            door.SetBool("Close", true);
            
            DropPoint = false;
        }
    }

    public void DoorAnimation()
    {
        if (OpenGate)
        {
            door.SetBool("Open", true);
            StartCoroutine(SoundWait());
            Debug.Log("OpenGate" + OpenGate);
        }
        if (!CloseGate)
        {
            door.SetBool("Close", false);
            door.SetBool("Open", false);
            OpenGate = false;
            Debug.Log("CloseGate" + CloseGate);
        }


    }

    /// <summary>
    /// Delays the door sound by 1.2 s.
    /// </summary>
    IEnumerator SoundWait()
    {
        yield return new WaitForSeconds(1.2f);
        GameManagers.GameIns.DoorOpen.Play();
    }
}
