/*
 * Button handlers for the menu scene. Start unpauses audio and shows reward badges based on the
 * stored Total_XP. The other methods load the vehicle selection scene, toggle or close the
 * settings panel, show or dismiss the exit panel, quit the application, and forward to ad and
 * store-link helpers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AdmobContoller;

public class UIManager : MonoBehaviour
{

    public GameObject LoadingPanel;
    public GameObject[] Reward;
    public GameObject ExitPanel;

    public GameObject SettingPanel;

    bool Setting;

    public void VehicleSelection()
    {
        LoadingPanel.SetActive(true);
        SceneManager.LoadScene("Vehicle_Selection");

    }

   void Start()
    {
        RewardEarn();
        AudioListener.pause = false;

    }

   public void RewardEarn()
    {

        // The thresholds are cumulative: 150000 XP shows Reward[0] and Reward[1]. A missing key
        // reads as 0 and shows none. Reward needs three entries once 1000000 is reached.
        if (PlayerPrefs.GetInt("Total_XP") >= 10000)
        {

            Reward[0].SetActive(true);
        }
        if (PlayerPrefs.GetInt("Total_XP") >= 100000)
        {
            Debug.Log("total xp :"+ PlayerPrefs.GetInt("Total_XP"));
            Reward[1].SetActive(true);
        }
        if (PlayerPrefs.GetInt("Total_XP") >= 1000000)
        {
            Reward[2].SetActive(true);
        }
    }



    public void Exit()
    {
         

            Application.Quit();
    }

   public void GameQuitPanel()
    {
         ExitPanel.SetActive(true);

    }
    public void GameQuitNO()
    {
        // Dismissing the exit panel hides the large banner and requests a regular banner again.
        AdCallingHelper.AdCallingHelper_ins.HideBigBanner();
        AdsMainManagerController.instance.Load_Banner_Ad();
        ExitPanel.SetActive(false);
    }
   

    public void Settings()
    {
        // Setting mirrors the panel's visibility, so each press flips it.
        Setting = !Setting;
        SettingPanel.SetActive(Setting);

   }

    public void Settingoff()
    {
        // Clearing the flag keeps the next Settings press in step, so that press opens the panel.
        Setting = false;
        SettingPanel.SetActive(false);
    }


    public void extbtn()
    {
AdLoadWarning.Instance.CallAdWarning(AdsMainManagerController.AdType.EXIT);
    }

    public void rate()
    {
        AGameUtils.rateUsLink();
    }

    public void more()
    {
        AGameUtils.moreAppsLink();
    }
}
