/*
 * Shows one shop item's icon and price, and resets its selection state at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    [SerializeField]
    private Image iconImage;

    [SerializeField]
    private Text costText;

    public ItemInfo Info { get; protected set; }

    private SelectableItem selectableItem;

    public void SetInfo(ItemInfo info)
    {
        Info = info;
        UpdateView();
    }

    private void UpdateView()
    {
        if(Info!= null)
        {
            iconImage.sprite = Info.itemSprite;
            costText.text = Info.price.ToString();
        }
        else
        {
            iconImage.sprite = null;
            // A null item clears both the icon and the price text.
            costText.text = string.Empty;
        }
    }

    private void Awake()
    {
        // The SelectableItem is taken from this same object, so one must be attached next to the
        // ShopItem.
        selectableItem = GetComponent<SelectableItem>();
    }

    private void Start()
    {
        // Deselects in Start, which also draws the non-selected look for the first time.
        selectableItem.Selected = false;
    }
}
