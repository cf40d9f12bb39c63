/*
 * Keeps a text label in step with the shop manager's gold value.
 */
using UnityEngine;
using UnityEngine.UI;

using UniRx;

public class GoldTextUpdater : MonoBehaviour
{
    [SerializeField]
    private ShopItemManager shopItemManager;

    [SerializeField]
    private Text text;

    private void Start()
    {
        // Writes the current value first, then subscribes to later changes.
        text.text = shopItemManager.Gold.Value.ToString();

        shopItemManager.Gold.Subscribe(x =>
        {
            text.text = x.ToString();
        });

    }



}
