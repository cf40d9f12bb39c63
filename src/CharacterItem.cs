/*
 * Shows one inventory slot's item sprite, and hides the image when the slot is empty.
 */
using UnityEngine;
using UnityEngine.UI;


public class CharacterItem : MonoBehaviour
{
    public int slotIndex;

    [SerializeField]
    private Image itemImage;

    /// <summary>
    /// Its slotIndex identifies the slot when an item is sold.
    /// </summary>
    public ItemInfo CurrentItemInfo { get; protected set; }

    public void SetInfo(ItemInfo info)
    {
        CurrentItemInfo = info;
        UpdateItemView();
    }

    private void UpdateItemView()
    {
        if(CurrentItemInfo!= null)
        {
            this.itemImage.sprite = this.CurrentItemInfo.itemSprite;
            this.itemImage.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            this.itemImage.sprite = null;
            // An empty slot gets a fully transparent color, so no blank white square is drawn.
            this.itemImage.color = new Color(0f, 0f, 0f, 0f);
        }
    }


}
