/*
 * Sells the item in this slot when it is clicked, by passing its slotIndex to the nearest
 * ShopItemManager in the parent hierarchy.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(CharacterItem))]
public class CharacterItemSelfSell : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        CharacterItem item = GetComponent<CharacterItem>();

        ShopItemManager shopManager = GetComponentInParent<ShopItemManager>();

        // Nothing happens if no manager is found above this object.
        if (item != null && shopManager != null)
        {
            shopManager.SellItem(item.slotIndex);
        }
    }
}
