/*
 * Makes a button clickable only while the all-stat bonus is off and a rewarded ad is ready. The
 * bonus flag is taken from the shop manager's reactive property, first by reading it and then by
 * subscribing. Ad readiness is polled every frame in Update.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;
using UniRx;

public class AllStatBonusButton : MonoBehaviour
{
    [SerializeField]
    private ShopItemManager shopItemManager;

    private bool allStatActive;
    private Button thisButton;

    // Use this for initialization
    void Awake()
    {
        thisButton = GetComponent<Button>();
    }

    private void Start()
    {
        // Seeds the flag from the current value, then keeps it current through the subscription.
        allStatActive = shopItemManager.AllStatBonus.Value;

        shopItemManager.AllStatBonus.Subscribe(x =>
        {
            allStatActive = x;
        });
    }

	// Update is called once per frame
	void Update ()
    {
        UpdateState();
    }

    private void UpdateState()
    {
        // Both conditions are checked again every frame, so the button turns off as soon as the ad
        // is no longer ready.
        if(allStatActive == false && Advertising.IsRewardedAdReady())
        {
            thisButton.interactable = true;
        }
        else
        {
            thisButton.interactable = false;
        }
    }
}
