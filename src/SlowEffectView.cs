/*
 * Shows or hides a slow-status effect object.
 */
using UnityEngine;

public class SlowEffectView : MonoBehaviour
{
    [SerializeField]
    private GameObject slowEffect;

    public void Show()
    {
        slowEffect.SetActive(true);
    }

    public void Hide()
    {
        slowEffect.SetActive(false);
    }
}
