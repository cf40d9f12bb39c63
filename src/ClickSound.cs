/*
 * Plays a clip at the main camera's position once per click. With a Button on the same object, the
 * sound is hooked to its onClick while the component is enabled. Without one, the pointer click
 * handler plays the clip instead, so a single click never triggers both.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Clickable button sound
/// </summary>
public class ClickSound : MonoBehaviour, IPointerClickHandler {
    Button assignedButton;
    public AudioClip clip=null;

    void Awake() {
        assignedButton = GetComponent<Button>();
    }

    void OnEnable() {
        if (assignedButton != null) {
            assignedButton.onClick.AddListener(PlaySound);
        }
    }

    void PlaySound() {
        AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);
    }

    void OnDisable() {
        if (assignedButton != null) {
            // Removing the listener on disable stops each re-enable from adding another copy.
            assignedButton.onClick.RemoveListener(PlaySound);
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        if (assignedButton == null) {
            PlaySound();
        }
    }
}
