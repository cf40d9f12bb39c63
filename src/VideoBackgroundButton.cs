/*
 * Toggles the linked background between video and picture and shows the matching on or off icon.
 * Start runs after the Awake calls of objects active at load, so the setting is loaded before the
 * icon is first drawn.
 */
using UnityEngine;

public class VideoBackgroundButton : MonoBehaviour {
    [SerializeField]
    GameObject videoOn;
    [SerializeField]
    GameObject videoOff;
    [SerializeField]
    VideoBackground videoBackground;

    void Start() {
        UpdateView();
    }

    public void Switch() {
        videoBackground.SetBackgroundVideo(!videoBackground.IsBackgroundVideo);
        UpdateView();
    }

    void UpdateView() {
        videoOn.SetActive(videoBackground.IsBackgroundVideo);
        videoOff.SetActive(!videoBackground.IsBackgroundVideo);
    }
}
