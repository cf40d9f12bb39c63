/*
 * Runs the item shop. It fills a container with one entry for each shop-visible config item and
 * tracks gold and the selected entry. It buys, sells or grants items into a list of at most six,
 * and after each change it pushes that list to the character inventory. Awake creates the reactive
 * gold, free-item count and stat-bonus properties; Init resets them and Start subscribes to them,
 * so the build and free-item buttons follow their values. Selecting an entry also updates the
 * preview panel and the build button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UniRx;

public class ShopItemManager : MonoBehaviour {
    public IReactiveProperty<int> Gold;
    public ShopItem shopItemPrefab;
    public ItemInfoConfig itemConfig;
    public ShopItemPreview itemPreview;
    public Button buildButton;
    public Button getFreeDoranButton;


    [SerializeField]
    Transform container;
    [SerializeField]
    CharacterInventory inventory;

    public List<ItemInfo> PlayerItems { get; protected set; }
    

    void InitItems() {
        List<ItemInfo> items = itemConfig.configs;
        foreach (var itemData in items) {
            // Config items flagged disableOnShop get no shop entry.
            if (itemData.disableOnShop) {
                continue;
            }

            var shopItem = Instantiate<ShopItem>(shopItemPrefab);
            shopItem.transform.SetParent(container);
            // SetParent keeps the world transform by default, so scale and rotation are reset to
            // identity relative to the container.
            shopItem.transform.localScale = Vector3.one;
            shopItem.transform.localRotation = Quaternion.identity;
            shopItem.GetComponent<ShopItem>().SetInfo(itemData);
        }
    }

    private void Awake() {

        // The properties are created here, before Start subscribes to them and before Init writes
        // them. Init needs this Awake to have run first.
        Gold = new ReactiveProperty<int>(0);
        GetFreeDoransCount = new ReactiveProperty<int>(0);
        AllStatBonus = new ReactiveProperty<bool>(false);
        PlayerItems = new List<ItemInfo>();
        InitItems();
    }

    public void Init(int gold, List<ItemInfo> items) {
        Gold.Value = gold;
        AllStatBonus.Value = false;
        GetFreeDoransCount.Value = 0;
        // The list is kept, not copied, so later buys and sells change the caller's list too.
        PlayerItems = items;

        inventory.InitItem(PlayerItems);
    }

    void Start() {
        // Subscribing to a UniRx ReactiveProperty also delivers its current value, so the button
        // is set at once. It is enabled only when an entry is selected and gold covers its price:
        // 300 gold against a 350 price disables it.
        Gold.Subscribe(x => {
            if (Selected != null) {
                if (Gold.Value >= Selected.Info.price) {
                    buildButton.interactable = true;
                }
                else {
                    buildButton.interactable = false;
                }
            }
            else {
                buildButton.interactable = false;
            }
        });

        // The free-item button stays enabled only while no free item has been granted since the
        // last Init.
        GetFreeDoransCount.Subscribe(x => {
            if (x < 1) {
                getFreeDoranButton.interactable = true;
            }
            else {
                getFreeDoranButton.interactable = false;
            }
        });
    }

    public ShopItem Selected { get; protected set; }


    public void SelectItem(ShopItem item) {
        // The previous entry's highlight is cleared before the new one is stored, so at most one
        // entry shows as selected.
        if (Selected != null) {
            var selectable = Selected.GetComponent<SelectableItem>();
            if (selectable != null) {
                selectable.Selected = false;
            }
        }

        Selected = item;

        if (Selected != null) {
            var selectable = Selected.GetComponent<SelectableItem>();
            if (selectable != null) {
                selectable.Selected = true;
            }

            if (Gold.Value >= Selected.Info.price) {
                buildButton.interactable = true;
            }
            else {
                buildButton.interactable = false;
            }
        }
        else {
            buildButton.interactable = false;
        }

        // A null item clears the preview.
        itemPreview.SetPreview(item != null ? item.Info : null);
    }
    
    public void BuyCurrentSelectedItem() {
        if(Selected != null) {
            BuyItem(Selected.Info.id);
        }
    }

    public void BuyItem(int id) {
        // The lookup searches the full config, so items hidden from the shop can still be bought
        // by id.
        var itemInfo = itemConfig.configs.Find(x => x.id == id);
        Debug.Log("Item info : " + (itemInfo != null ? itemInfo.itemName : "null"));
        // Nothing happens unless the id exists, fewer than six items are held and gold covers the
        // price. For example, 400 gold spent on a 350 item leaves 50.
        if (itemInfo != null && PlayerItems.Count < 6 && Gold.Value >= itemInfo.price) {
            PlayerItems.Add(itemInfo);
            inventory.InitItem(PlayerItems);
            Gold.Value -= itemInfo.price;
        }
    }

    public IReactiveProperty<int> GetFreeDoransCount { get; protected set; }

    public void GetFreeDorans() {
        if (GetFreeDoransCount.Value < 1) {
            // A ready interstitial ad is shown whether or not an item ends up being added.
            if (EasyMobile.Advertising.IsInterstitialAdReady()) {
                EasyMobile.Advertising.ShowInterstitialAd();
            }

            // Random.Range with int bounds excludes the upper bound, so each of the two ids has an
            // equal chance.
            int doranId = Random.Range(0, 2) == 0 ? 1054 : 1055;
            var itemInfo = itemConfig.configs.Find(x => x.id == doranId);
            if (itemInfo != null && PlayerItems.Count < 6) {
                PlayerItems.Add(itemInfo);
                inventory.InitItem(PlayerItems);
                // The count rises only when an item was added, so a full inventory leaves the
                // offer open.
                GetFreeDoransCount.Value++;
            }
        }
    }

    public void SellItem(int index) {
        if (index < PlayerItems.Count && index >= 0) {
            // Selling refunds the full price. Indexes outside the list are ignored.
            Gold.Value += PlayerItems[index].price;
            PlayerItems.RemoveAt(index);
            inventory.InitItem(PlayerItems);
        }
    }

    public IReactiveProperty<bool> AllStatBonus {get; protected set; }
    public void TryGetAllStatBonus() {
        // Once set, the flag stays true until the next Init resets it.
        if (!AllStatBonus.Value) {
            Debug.Log("TryGetAllStatBonus");
            AllStatBonus.Value = true;
        }
    }
}
