/*
 * Displays one skin's sprite, name, description and cost. SetData stores the skin and refreshes
 * these fields. Lock state is set separately and shows the mask and cost view only while the skin
 * is locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinSlotItem : MonoBehaviour {
    [SerializeField]
    Image skinImage;
    [SerializeField]
    Text skinNameText;
    [SerializeField]
    Text skinDescriptionText;
    [SerializeField]
    Text costText;
    [SerializeField]
    GameObject lockedMask;
    [SerializeField]
    GameObject costView;

    public SkinData HoldData {get; protected set;}
    
    public void SetUnlocked(bool unlocked) {
        // Both are switched off together once the skin is unlocked, so owned skins show no cost.
        lockedMask.SetActive(!unlocked);
        costView.SetActive(!unlocked);
    }

    public void SetData(SkinData data) {
        HoldData = data;
        UpdateView();
    }

    void UpdateView() {
        skinImage.sprite = HoldData.hudSprite;
        skinNameText.text = HoldData.skinName;
        skinDescriptionText.text = HoldData.specialDescription;
        costText.text = HoldData.cost.ToString();
    }
}
