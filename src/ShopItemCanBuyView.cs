/*
 * Shows a blocking image over a shop item whenever the manager's gold is below the item's price.
 */
using UnityEngine;
using UnityEngine.UI;

using UniRx;

public class ShopItemCanBuyView : MonoBehaviour
{
    [SerializeField]
    private Image targetImage;

    private bool canbuy = false;

    private ShopItem item;

    public bool CanBuy
    {
        get
        {
            return canbuy;
        }

        set
        {
            canbuy = value;
            UpdateSelectedView();
        }
    }

    private void UpdateSelectedView()
    {
        if (canbuy)
        {
            // The image is hidden when the item can be bought and shown when it cannot.
            targetImage.gameObject.SetActive(false);
        }
        else
        {
            targetImage.gameObject.SetActive(true);
        }
    }

    private void Start()
    {
        ShopItemManager manager = GetComponentInParent<ShopItemManager>();
        item = GetComponent<ShopItem>();

        if(manager!= null)
        { 
            // Checked only when Gold emits a value, and CanBuy stays as it was while the item has
            // no info. With 900 gold and a price of 1000, CanBuy is false.
            manager.Gold.Subscribe(x =>
            {
                if(item != null && item.Info != null)
                {
                    if (x >= item.Info.price)
                    {
                        CanBuy = true;
                    }
                    else
                    {
                        CanBuy = false;
                    }
                }
            });
        }
    }
}
