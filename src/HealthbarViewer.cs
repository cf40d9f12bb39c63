/*
 * Shows a health ratio by setting a UI Image's fill amount, from 0 for empty to 1 for full.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthbarViewer : MonoBehaviour
{
    [SerializeField]
    private Image fillImage;

    public void SetValue(float fillAmount)
    {
        fillImage.fillAmount = fillAmount;
    }
}
