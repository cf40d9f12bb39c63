/*
 * Marks selection by swapping an image between two serialized sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageSwapSelectableItem : SelectableItem
{
    [SerializeField]
    private Image targetImage;

    [SerializeField]
    private Sprite selectedSprite;

    [SerializeField]
    private Sprite nonSelectedSprite;

    /// <summary>
    /// The sprite is not applied until Selected is first set, so the look shown before that comes
    /// from the scene.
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
        if(selected)
        {
            targetImage.sprite = selectedSprite;
        }
        else
        {
            targetImage.sprite = nonSelectedSprite;
        }
    }
}
