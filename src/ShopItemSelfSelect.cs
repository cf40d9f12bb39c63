/*
 * Selects this shop entry in the nearest ShopItemManager on this object or its parents, and does
 * nothing if there is none.
 */
using UnityEngine;

[RequireComponent(typeof(ShopItem))]
public class ShopItemSelfSelect : MonoBehaviour {
	
	public void SelfSelect() {
        ShopItem shopItem = GetComponent<ShopItem>();
        var shopItemManager = GetComponentInParent<ShopItemManager>();
        if (shopItemManager != null) {
            shopItemManager.SelectItem(shopItem);
        }
    }
}
