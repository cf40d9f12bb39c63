/*
 * Exposes whether the pointer is held down on this UI element, for other scripts to poll.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PressDetectButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool Pressed { get; protected set; }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Stays true from pointer down until the matching pointer up event.
        Pressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Pressed = false;
    }
}
