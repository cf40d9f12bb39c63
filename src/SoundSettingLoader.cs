/*
 * Applies the saved sound setting when this component wakes.
 */
using UnityEngine;

public class SoundSettingLoader : MonoBehaviour
{
    private void Awake()
    {
        SoundSetting.Instance.LoadData();
    }
}
