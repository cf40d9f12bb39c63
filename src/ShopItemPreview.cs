/*
 * Shows the selected shop item's sprite, name, price and a stat summary, or blanks every field
 * when given null. The summary has one line for each positive bonus: flat values are rounded, and
 * fractional ones are shown as percentages. These lines are tinted green with rich text and
 * followed by the item's description.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemPreview : MonoBehaviour {

    [SerializeField]
    GameObject itemIcon;
    [SerializeField]
    Image itemImage;
    [SerializeField]
    Text itemNameText;
    [SerializeField]
    Text itemValueText;
    [SerializeField]
    Text mainText;
	
    public void SetPreview(ItemInfo info) {
        if (info != null) {
            itemImage.sprite = info.itemSprite;
            itemImage.color = Color.white;
            itemIcon.SetActive(true);
            itemNameText.text = info.itemName;
            itemValueText.text = info.price.ToString();

            mainText.text = GetPresentText(info);
        }
        else {
            itemImage.sprite = null;
            // A fully transparent color hides the image while its object remains in place.
            itemImage.color = new Color(0f,0f,0f,0f);
            itemIcon.SetActive(false);
            itemNameText.text = string.Empty;
            itemValueText.text = string.Empty;
            mainText.text = string.Empty;
        }
    }

    string GetPresentText(ItemInfo info) {
        string result = string.Empty;

        var bonus = info.bonus;
        float bonusAdPoint = bonus.bonusAdPoint;
        float bonusAdArmorPoint = bonus.bonusAdArmorPoint;
        float bonusHpPoint = bonus.bonusHpPoint;
        float bonusSpeedPoint = bonus.bonusSpeedPoint;
        float bonusSpeedBasePercent = bonus.bonusSpeedBasePercent;
        float bonusCoolDownPercent = bonus.bonusCoolDownPercent;
        float bonusCritRatePercent = bonus.bonusCritRatePercent;
        float lifeSteal = bonus.lifeSteal;

        // Flat bonuses are rounded to whole numbers, so 12.6 attack reads "Attack +13". Zero or
        // negative values add no line.
        if (bonusAdPoint > 0) { result += "Attack +" + Mathf.RoundToInt(bonusAdPoint) + "\n"; }
        if (bonusAdArmorPoint > 0) { result += "Armor +" + Mathf.RoundToInt(bonusAdArmorPoint) + "\n"; }
        if (bonusHpPoint > 0) { result += "Health +" + Mathf.RoundToInt(bonusHpPoint) + "\n"; }
        if (bonusSpeedPoint > 0) { result += "Speed +" + Mathf.RoundToInt(bonusSpeedPoint) + "\n"; }

        // Percent fields hold fractions, so a crit rate of 0.25 becomes "Crit Chance +25%".
        if (bonusSpeedBasePercent > 0) { result += "Speed +" + Mathf.RoundToInt(bonusSpeedBasePercent*100f) + "%\n"; }
        if (bonusCoolDownPercent > 0) { result += "Cooldown +" + Mathf.RoundToInt(bonusCoolDownPercent * 100f) + "%\n"; }
        if (bonusCritRatePercent > 0) { result += "Crit Chance +" + Mathf.RoundToInt(bonusCritRatePercent * 100f) + "%\n"; }
        if (lifeSteal > 0) { result += "Life Steal +" + Mathf.RoundToInt(lifeSteal * 100f) + "%\n"; }

        // The stat block is wrapped in a green color tag and separated from the description by a
        // blank line. With no positive stats, the tag wraps an empty string.
        result = "<color=#00ff00ff>" + result + "</color>";
        result += "\n";
        result += info.description;

        return result;
    }
}
