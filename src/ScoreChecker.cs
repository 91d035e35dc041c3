/*
 * Charges XP for collisions while PickAndDrop's DamageDetector is on. The first contact with a
 * "city" object or an "ITSBody" collider subtracts temp_value from Level_XP and from the local
 * pool, updates the XP bar, lowers Health by 10 and shows emoji faces by threshold. IsCollision
 * blocks further charges until the wait coroutine clears it one second after contact ends. A
 * second after each collision, WaitForHit clamps XP at zero and copies it into the per-level
 * array, PlayerPrefs "XP" and the UI texts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreChecker : MonoBehaviour
{

    [HideInInspector] public int Health = 100;

    [HideInInspector] public int CurrentHealth;

    public GameObject[] Emojis;

    public GameObject m_Emojis;

    
    [HideInInspector] public int m_HitCount;

    [HideInInspector] public int Total_Hit;

    bool IsCollision;

    [HideInInspector] public GameObject ob;
   

    


    public static ScoreChecker Score_ins;

    [HideInInspector] public int CurrentNos;
    [HideInInspector] public int StartingHealth;

    int RemainNo;
    float Percent;

    private void Awake()
    {
        Score_ins = this;
    }

    private void Start()
    {

        // StartingHealth is the level's XP at start and later serves as the denominator of the
        // bar's fill fraction.
        StartingHealth =GameManagers.GameIns.Level_XP;

        CurrentNos = StartingHealth;
        Debug.Log("StartingHealth"+StartingHealth);
        // temp_value, read from Total_XP at the selected level's index, is the amount charged per
        // hit.
        GameManagers.GameIns.temp_value =GameManagers.GameIns.Total_XP[PlayerPrefs.GetInt("Selected_Levels")];
        GameManagers.GameIns.LevelTotalAnimation.text =GameManagers.GameIns.temp_value.ToString();

        PlayerPrefs.SetInt("XP", GameManagers.GameIns.Level_XP);
        GameManagers.GameIns.LevelTotal_XP.text =GameManagers.GameIns.Level_XP.ToString();
        GameManagers.GameIns.XP.text =GameManagers.GameIns.Level_XP.ToString();


        // Indexes 0 through 4, so Emojis must hold at least five entries.
        for (int i = 0; i<= 4; i++)
        {
            if (!Emojis[i])
            {
                Emojis[i] =GameManagers.GameIns.Emojies[i];
            }
        }
        if(!m_Emojis)
        {
            m_Emojis =GameManagers.GameIns.Emojie;
        }

    }

   /// <summary>
   /// Hides the hit emoji, called 4 s after each charged hit.
   /// </summary>
   public void GetDamage()
    {
        Emojis[4].SetActive(false);
    }
    void OnCollisionEnter(Collision cs)
    {
        if (PickAndDrop.PickAndDrop_ins.DamageDetector)
        {
            if (cs.gameObject.tag == "city" && IsCollision == false)
            {
                if (!IsCollision)
                {
                    m_HitCount = m_HitCount + 1;
                    GameManagers.GameIns.Level_XP = GameManagers.GameIns.Level_XP - GameManagers.GameIns.temp_value;
                    // With StartingHealth 1000 and temp_value 200, the first hit leaves CurrentNos
                    // 800 and a fill of 0.8, and five hits empty the bar.
                    RemainNo = CurrentNos = CurrentNos - GameManagers.GameIns.temp_value;
                    Percent = (float)RemainNo / StartingHealth;
                    GameManagers.GameIns.XPBar.fillAmount = Percent;
                    GameManagers.GameIns.XpAnimation.gameObject.SetActive(true);
                    GameManagers.GameIns.XpAnimation.SetTrigger("Play");
                  
                }
                // Once Level_XP falls to 500 or less, the next-level button is hidden.
                if(GameManagers.GameIns.Level_XP <= 500)
                {
                    GameManagers.GameIns.NextLevelButton.SetActive(false);
                }
                IsCollision = true;
                Emojis[4].SetActive(true);
                Invoke("GetDamage", 4);
                // Health drops by 10 per hit: the first hit (90) swaps emoji 0 for 1, the fourth
                // (60) adds 2, and the sixth (40) adds 3. Earlier faces are not hidden again.
                CurrentHealth = (Health = Health - 10);
                if (CurrentHealth <= 90)
                {
                    Emojis[1].SetActive(true);
                    Emojis[0].SetActive(false);
                }
                if (CurrentHealth <= 60)
                {
                    Emojis[2].SetActive(true);
                }
                if (CurrentHealth <= 40)
                {
                    Emojis[3].SetActive(true);
                }
                Invoke("WaitForHit", 1);
                // Returning here skips the contact scan, so a city hit is never also charged as a
                // traffic hit.
                return;
            }

            // ob keeps the last ITSBody found until the penalty is re-armed in wait.
            foreach (ContactPoint point in cs.contacts)
            {

                // Stops at the first matching contact in the collision's contact list.
                if (point.otherCollider.tag == "ITSBody")
                {
                    ob = point.otherCollider.gameObject;
                    break;

                }
            }
            if (ob != null)
            {
                
                if (ob.tag == "ITSBody" && IsCollision == false)
                {
                    if (!IsCollision)
                    {
                        m_HitCount = m_HitCount + 1;
                        GameManagers.GameIns.Level_XP = GameManagers.GameIns.Level_XP - GameManagers.GameIns.temp_value;
                        RemainNo = CurrentNos = CurrentNos - GameManagers.GameIns.temp_value;
                        Percent = (float)RemainNo / StartingHealth;
                        GameManagers.GameIns.XPBar.fillAmount = Percent;
                        GameManagers.GameIns.XpAnimation.gameObject.SetActive(true);
                        GameManagers.GameIns.XpAnimation.SetTrigger("Play");
                    }
                    IsCollision = true;
                    CurrentHealth = (Health = Health - 10);
                    Emojis[4].SetActive(true);
                    Invoke("GetDamage", 4);
                    if (CurrentHealth <= 90)
                    {

                        Emojis[1].SetActive(true);
                        Emojis[0].SetActive(false);
                    }
                    if (CurrentHealth <= 60)
                    {
                        Emojis[2].SetActive(true);


                    }
                    if (CurrentHealth <= 40)
                    {
                        Emojis[3].SetActive(true);

                    }



                }

            }
            // Scheduled on every collision while the detector is on, including ones that cost
            // nothing.
            Invoke("WaitForHit", 1);
        }
    
    }



    void WaitForHit()
    {
        // Only Level_XP is clamped; CurrentNos can still go negative.
        if (GameManagers.GameIns.Level_XP <= 0)
        {
            GameManagers.GameIns.Level_XP = 0;
        }
        Total_Hit = m_HitCount;
        // Stored under the selected level's index, the same index used for temp_value.
        GameManagers.GameIns.Level_RemainingXP[PlayerPrefs.GetInt("Selected_Levels")] = GameManagers.GameIns.Level_XP;
        GameManagers.GameIns.LevelTotalAnimation.text = GameManagers.GameIns.temp_value.ToString();
        GameManagers.GameIns.XP.text = GameManagers.GameIns.Level_RemainingXP[PlayerPrefs.GetInt("Selected_Levels")].ToString();
        PlayerPrefs.SetInt("XP", GameManagers.GameIns.Level_XP);
        GameManagers.GameIns.Total_HitCount.text = Total_Hit.ToString();
    }

    void OnCollisionExit(Collision cs)
    {
        if (PickAndDrop.PickAndDrop_ins.DamageDetector)
        {
            // Either kind of contact ending starts the one-second re-arm in wait.
            if (cs.gameObject.tag == "city")
            {
                StartCoroutine(wait());
            }

            if (ob != null)
            {
                if (ob.gameObject.tag == "ITSBody")
                {
                    StartCoroutine(wait());
                }
            }
        }
    }


    /// <summary>
    /// Re-arms the penalty one second after contact ends, so a scraping exit does not count twice,
    /// and forgets the traffic body, so a later hit on anything else costs nothing.
    /// </summary>
    IEnumerator wait()
    {

        yield return new WaitForSeconds(1);
        IsCollision = false;
        ob = null;
        GameManagers.GameIns.XpAnimation.gameObject.SetActive(false);



    }
}
