/*
 * Switches between a video background and a still picture and remembers the choice in PlayerPrefs
 * as 1 or 0. Awake loads the saved choice, and the picture is the default when none is saved. Each
 * change is saved and shown immediately.
 */
using UnityEngine;

public class VideoBackground : MonoBehaviour {
    [SerializeField]
    GameObject backgroundVideo;
    [SerializeField]
    GameObject backgroundPicture;

    public bool IsBackgroundVideo { get; protected set; }

    void UpdateView() {
        backgroundVideo.SetActive(IsBackgroundVideo);
        backgroundPicture.SetActive(!IsBackgroundVideo);
    }

    private void Awake() {
        LoadSetting();
    }

    void LoadSetting() {
        bool isVideo = PlayerPrefs.GetInt("IsBackgroundVideo", 0) != 0 ? true : false;
        SetBackgroundVideo(isVideo);
    }

    public void SetBackgroundVideo(bool value) {
        IsBackgroundVideo = value;
        // The choice is saved on every call, including the load in Awake.
        PlayerPrefs.SetInt("IsBackgroundVideo", IsBackgroundVideo ? 1 : 0);
        UpdateView();
    }
}
