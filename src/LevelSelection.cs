/*
 * Drives the level-selection scene. Awake makes sure at least one level is unlocked and reveals
 * the first child of each unlocked level holder. StartGame records an unlocked level as the saved
 * level index. MissionSelected then fades a loading screen and loads GamePlay. LevelMod and
 * LimitLessMod save Mode_Selection as 1 or 0, the values GameManagers reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
    public static LevelSelection instance;
    public GameObject[] levelsHolder;
    int unlockLevelNum;
    private int levelNumber;
    public GameObject BackButton;
    public GameObject NextButton;
    public GameObject loadingScreen;
    /// <summary>
    /// Last index passed to StartGame. MissionSelected checks it against the unlocked count again.
    /// </summary>
    public static int MissionNumberV;
    public GameObject ModeSelectionPanel;
    bool isRateUS;

    void Update()
    {

    }

    void Start()
    {
        // Restores time in case the previous scene left it frozen, so the Invoke delay below can
        // elapse.
        Time.timeScale = 1;
    }
    
    /// <summary>
    /// missionNumber is the saved zero-based level index, so it is open while it is below the
    /// unlocked count, e.g. only index 0 when the count is 1.
    /// </summary>
    public void StartGame(int missionNumber)
    {
        MissionNumberV = missionNumber;
        if (unlockLevelNum > missionNumber)
        {
            Time.timeScale = 1;
            NextButton.SetActive(true);
            PlayerPrefs.SetInt("Selected_Levels", missionNumber);
            Debug.Log("selected_levels" + PlayerPrefs.GetInt("Selected_Levels"));
        }
    }

    public void MissionSelected ()
    {
        if (unlockLevelNum > MissionNumberV)
        {

            BackButton.SetActive(false);
            loadingScreen.gameObject.SetActive(true);
            LeanTween.alpha(loadingScreen, 1, 1);
            // Waits 10 s of scaled time before loading GamePlay.
            Invoke("LoadScene", 10);
        }
    }
    void LoadScene ()
    {
        SceneManager.LoadScene("GamePlay");
    }

    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        instance = this;
        // GetInt returns 0 when the key is absent, so a first run stores 1 and level index 0
        // becomes playable.
        if (PlayerPrefs.GetInt("UnlockedLevel") == 0)
        {
            PlayerPrefs.SetInt("UnlockedLevel", 1);
            unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
            Debug.Log("first level unlock ");
        }
        else
        {
            unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
        }
        UnlockLevels(unlockLevelNum);
    }

    void UnlockLevels(int num)
    {
        // levelsHolder needs at least num entries.
        for (int i = 0; i < num; i++)
        {
            levelsHolder[i].transform.GetChild(0).gameObject.SetActive(true);
        }

    }

    public void LevelMod ()
    {
        PlayerPrefs.SetInt("Mode_Selection", 1);
        ModeSelectionPanel.SetActive(false);
        NextButton.SetActive(false);
    }

    public void LimitLessMod ()
    {
        PlayerPrefs.SetInt("Mode_Selection", 0);
        ModeSelectionPanel.SetActive(false);
        SceneManager.LoadScene("GamePlay");
        loadingScreen.gameObject.SetActive(true);
        LeanTween.alpha(loadingScreen, 1, 1);
        Invoke("LoadScene", 10);
    }

    public void ModSelection ()
    {
        ModeSelectionPanel.SetActive(true);
    }

    public void Vehicle_Selection ()
    {
        SceneManager.LoadScene("Vehicle_Selection");
    }
    

}
