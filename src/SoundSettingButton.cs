/*
 * Toggle button for sound. It shows one of two icons and polls the shared setting every frame, so
 * changes made elsewhere also show.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSettingButton : MonoBehaviour
{
    [SerializeField]
    private GameObject soundOn;
    [SerializeField]
    private GameObject soundOff;

    /// <summary>
    /// Starts as false, so if sound is enabled the first Update detects a difference and redraws
    /// the icons.
    /// </summary>
    private bool cachedValue;

    private void Update()
    {
        Checking();
    }

    private void Start()
    {
        // Draws the icons once at start from the current setting.
        UpdateView();
    }

    private void Checking()
    {
        if (cachedValue != SoundSetting.Instance.IsSoundEnabled)
        {
            cachedValue = SoundSetting.Instance.IsSoundEnabled;
            UpdateView();
        }
    }

    private void UpdateView()
    {
        bool isEnabled = SoundSetting.Instance.IsSoundEnabled;
        soundOn.SetActive(isEnabled);
        soundOff.SetActive(!isEnabled);
    }

    public void Switch()
    {
        // Changing the setting here is picked up by Checking on the next frame.
        SoundSetting.Instance.IsSoundEnabled = !SoundSetting.Instance.IsSoundEnabled;
    }

    public void SwitchOn()
    {
        SoundSetting.Instance.IsSoundEnabled = true;
    }

    public void SwitchOff()
    {
        SoundSetting.Instance.IsSoundEnabled = false;
    }
}
