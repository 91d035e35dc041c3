/*
 * Counts totalTime down by frame time while Play is set and StopTime is not, and shows it as
 * mm:ss. When the time reaches zero, it sets totalTime to zero and, unless GameManagers.timeover
 * is already set, calls MissionFailedDueTime and sets the time scale to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCountDown : MonoBehaviour
{
    public float totalTime;
    public Text timer;

    [HideInInspector]
    public bool StopTime;

    public static TimeCountDown TimeCountDown_Instance;
    public bool Play;

    private void Awake()
    {
        TimeCountDown_Instance = this;
        Time.timeScale = 1;
    }
    // Update is called once per frame
    void Update()
    {
        if (!StopTime)
        {
            if (Play)
            {
                totalTime -= Time.deltaTime;
                UpdateLevelTimer(totalTime);
            }
           

        }
            
           


        // Checked outside the StopTime and Play guards, so a totalTime already at or below zero
        // triggers the failure even when the timer is not running.
        if (totalTime <= 0f)
        {

            totalTime = 0;

            if (GameManagers.GameIns.timeover)
            {
                return;
            }
            GameManagers.GameIns.MissionFailedDueTime();
            Time.timeScale = 0;
        }

    }

    public void UpdateLevelTimer(float totalSeconds)
    {
        int minutes = Mathf.FloorToInt(totalSeconds / 60f);
        // Rounding can give 60 seconds: 59.6 s gives 0 minutes and 60 seconds, which the next step
        // turns into 01:00.
        int seconds = Mathf.RoundToInt(totalSeconds % 60f);

        if (seconds == 60)
        {
            seconds = 0;
            minutes += 1;
        }

        timer.text = minutes.ToString("00") + ":" + seconds.ToString("00");
    }
}
