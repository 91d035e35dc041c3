/*
 * Stores the sound and music on/off choices in PlayerPrefs and mirrors them in the menu. Value 0
 * activates the matching audio source's GameObject and value 1 deactivates it, while a glow object
 * marks the choice. Awake caches the stored values so CancelSettings can write them back. Start
 * shows the stored state through CheckSettings.
 */
using UnityEngine;

public class GameSettingsManager : MonoBehaviour
{
    public static GameSettingsManager instance;

    public GameObject[] musicglow;
    public GameObject[] soundsGlow;
    public AudioSource soundAudioSource;
    public AudioSource musicAudioSource;
    int gfxValue;
    int controlsValue;
    int soundsValue;
    int musicValue;
    int tempValueofGraphics = 0;
    void Awake()
    {
        // Caches the stored values once per scene load, before any setter can change them.
        instance = this;
        controlsValue = PlayerPrefs.GetInt("Controls", 0);
        soundsValue = PlayerPrefs.GetInt("Sound", 0);
        musicValue = PlayerPrefs.GetInt("Music", 0);
    }

    void Start()
    {
        CheckSettings();

        Debug.Log("Music :" + PlayerPrefs.GetInt("Music"));
        Debug.Log("Sound :" + PlayerPrefs.GetInt("Sound"));
        tempValueofGraphics = 0;
    }

    void Update()
    {

    }

    void CheckSettings()
    {

        // Clears every glow and then lights one. A stored value other than 0 or 1 leaves all glows
        // off and the audio object as it was. Each glow array needs at least two entries.
        for (int i = 0; i < soundsGlow.Length; i++)
        {
            soundsGlow[i].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            soundsGlow[0].SetActive(true);
            soundAudioSource.gameObject.SetActive(true);


        }
        else if (PlayerPrefs.GetInt("Sound", 0) == 1)
        {
            soundsGlow[1].SetActive(true);
            soundAudioSource.gameObject.SetActive(false);
        }

        for (int i = 0; i < musicglow.Length; i++)
        {
            musicglow[i].SetActive(false);
        }

        if (PlayerPrefs.GetInt("Music", 0) == 0)
        {
            musicglow[0].SetActive(true);
            musicAudioSource.gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Music") == 1)
        {
            musicglow[1].SetActive(true);
            musicAudioSource.gameObject.SetActive(false);
        } 
    }



    /// <summary>
    /// Reverts to the values loaded in Awake and shows them again. gfxValue is never loaded, so
    /// Graphics is written as 0.
    /// </summary>
    public void CancelSettings()
    {
        // Play runs before the cached values are written, so if Music reverts to 1, CheckSettings
        // then deactivates the music object.
        musicAudioSource.Play();
        PlayerPrefs.SetInt("Graphics", gfxValue);
        PlayerPrefs.SetInt("Controls", controlsValue);
        PlayerPrefs.SetInt("Sound", soundsValue);
        PlayerPrefs.SetInt("Music", musicValue);
        CheckSettings();
    }

    /// <summary>
    /// Same mapping as CheckSettings, driven by a button index. Any index is saved, and one outside
    /// 0 and 1 shows no glow.
    /// </summary>
    public void SetSound(int _index)
    {
        for (int i = 0; i < soundsGlow.Length; i++)
        {
            soundsGlow[i].SetActive(false);
        }
        if (_index == 0)
        {
            soundsGlow[_index].SetActive(true);
            soundAudioSource.gameObject.SetActive(true);
        }
        else if (_index == 1)
        {
            soundsGlow[_index].SetActive(true);
            soundAudioSource.gameObject.SetActive(false);
        }
        PlayerPrefs.SetInt("Sound", _index);
    }

    /// <summary>
    /// Same pattern as SetSound, for the music source and the Music key.
    /// </summary>
    public void SetMusic(int _index)
    {
        for (int i = 0; i < musicglow.Length; i++)
        {
            musicglow[i].SetActive(false);
        }

        if (_index == 0)
        {
            musicglow[_index].SetActive(true);
            musicAudioSource.gameObject.SetActive(true);

        }
        else if (_index == 1)
        {
            musicglow[_index].SetActive(true);
            musicAudioSource.gameObject.SetActive(false);
        }
        PlayerPrefs.SetInt("Music", _index);
    }
}
