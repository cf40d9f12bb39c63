/*
 * Global sound on/off setting stored in PlayerPrefs under "sound_enable". It is applied by setting
 * AudioListener.volume, and the single instance is created lazily on first access.
 */
using UnityEngine;

public class SoundSetting
{
    private static SoundSetting instance;
    public static SoundSetting Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SoundSetting();
            }

            return instance;
        }
    }

    private bool isSoundEnabled = true;

    public void LoadData()
    {
        // A missing key defaults to 1, so sound is on until the player turns it off.
        isSoundEnabled = (PlayerPrefs.GetInt("sound_enable", 1) == 0) ? false : true;

        // LoadData only reads and applies the setting; it does not save.
        AudioListener.volume = Instance.IsSoundEnabled == true ? 1f : 0f;
        Debug.Log("sound enable : " + isSoundEnabled);
    }

    private void Save()
    {
        PlayerPrefs.SetInt("sound_enable", isSoundEnabled == true ? 1 : 0);
    }

    public bool IsSoundEnabled
    {
        get
        {
            return isSoundEnabled;
        }
        set
        {
            // Only real changes apply volume and save, so setting the same value again writes
            // nothing.
            if (isSoundEnabled != value)
            {
                isSoundEnabled = value;

                AudioListener.volume = Instance.IsSoundEnabled == true ? 1f : 0f;
                Save();
            }
        }
    }
}
