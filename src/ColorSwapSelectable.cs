/*
 * Marks selection by swapping the color of an image between two serialized colors.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSwapSelectable : SelectableItem
{
    [SerializeField]
    private Image targetImage;

    [SerializeField]
    private Color selectedColor;

    [SerializeField]
    private Color nonSelectedColor;

    /// <summary>
    /// The image color is not applied until Selected is first set, so the look shown before that
    /// comes from the scene.
    /// </summary>
    private bool selected = false;

   
    public override bool Selected
    {
        get
        {
            return selected;
        }

        // Every assignment repaints the image, even when the value has not changed.
        set
        {
            selected = value;
            UpdateSelectedView();
        }
    }

    private void UpdateSelectedView()
    {
        if (selected)
        {
            targetImage.color = selectedColor;
        }
        else
        {
            targetImage.color = nonSelectedColor;
        }
    }
}
