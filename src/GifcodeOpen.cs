/*
 * Runs the gift code panel: the typed code is normalized and matched against two fixed codes, each
 * redeemable once through its own PlayerPrefs flag. A first use adds 10000 RP to the player data
 * and shows the reward view, a repeat shows the used view, and any other input shows the invalid
 * view. Each view method turns on exactly one of the four sub-panels and makes the panel visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class GifcodeOpen : MonoBehaviour
{
    [SerializeField] InputField giftCodeInput;
    [SerializeField] GameObject enterGiftCode, rewardGiftCode, giftcodeUsed, invalidGiftCode;
    [SerializeField] Text rewardText;

    bool GiftCode0Used
    {
        // A stored value above 0 means used, and a missing key reads as 0, which means unused.
        get { return PlayerPrefs.GetInt("onetime_giftcode", 0) > 0; }
        set {
            if (value) {
                PlayerPrefs.SetInt("onetime_giftcode", 1);
            } else {
                // Clearing deletes the key instead of storing 0, and the getter treats the two the
                // same.
                PlayerPrefs.DeleteKey("onetime_giftcode");
            }
        }
    }

    bool GiftCode1Used
    {
        get { return PlayerPrefs.GetInt("onetime_giftcode_1", 0) > 0; }
        set {
            if (value) {
                PlayerPrefs.SetInt("onetime_giftcode_1", 1);
            } else {
                PlayerPrefs.DeleteKey("onetime_giftcode_1");
            }
        }
    }

    /// <summary>
    /// The model is created in Awake so that the reward methods can use PlayerModel.instance.
    /// </summary>
    void Awake()
    {
        // Create the only PlayerModel instance
        PlayerModel.Create();
    }

    public void ProcessGiftcodeEntered()
    {
        // Prefixing string.Empty turns a null text into an empty string, and trimming and
        // lowercasing make " AbC " match "abc".
        var enteredGiftCode = (string.Empty + giftCodeInput.text).Trim().ToLower();
        if (enteredGiftCode == "sofmisbest")
        {
            if (!GiftCode0Used) GiftcodeReward();
            else GiftcodeUsedError();
        }
        else if (enteredGiftCode == "gkhxgr")
        {
            if (!GiftCode1Used) Giftcode1Reward();
            else GiftcodeUsedError();
        }
        else
        {
            InvalidGiftcode();
        }
    }

    public void OpenGiftcodeEnter()
    {
        Debug.Log("Open giftcode enter");
        enterGiftCode.SetActive(true);
        rewardGiftCode.SetActive(false);
        giftcodeUsed.SetActive(false);
        invalidGiftCode.SetActive(false);
        giftCodeInput.text = string.Empty;

        gameObject.SetActive(true);
    }

    public void Giftcode1Reward()
    {
        // Follows the same steps as GiftcodeReward and differs only in the flag it sets.
        PlayerModel.instance.Data.rp += 10000;
        GiftCode1Used = true;
        rewardText.text = "Congratulations ! you have received 10000 RP !";
        enterGiftCode.SetActive(false);
        rewardGiftCode.SetActive(true);
        giftcodeUsed.SetActive(false);
        invalidGiftCode.SetActive(false);

        gameObject.SetActive(true);
    }

    public void GiftcodeReward()
    {
        PlayerModel.instance.Data.rp += 10000;
        GiftCode0Used = true;
        rewardText.text = "Congratulations ! you have received 10000 RP !";
        enterGiftCode.SetActive(false);
        rewardGiftCode.SetActive(true);
        giftcodeUsed.SetActive(false);
        invalidGiftCode.SetActive(false);

        gameObject.SetActive(true);
    }

    public void GiftcodeUsedError()
    {
        enterGiftCode.SetActive(false);
        rewardGiftCode.SetActive(false);
        giftcodeUsed.SetActive(true);
        invalidGiftCode.SetActive(false);

        gameObject.SetActive(true);
    }

    public void InvalidGiftcode()
    {
        enterGiftCode.SetActive(false);
        rewardGiftCode.SetActive(false);
        giftcodeUsed.SetActive(false);
        invalidGiftCode.SetActive(true);

        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
