/*
 * Rebuilds a scrollable list of skin slots from config each time the panel is enabled. It tracks
 * two things: the slot the scroll points at and the last unlocked slot chosen. Unlock state comes
 * from the player model, and key "0" always counts as unlocked. The unlock button appears only for
 * locked skins and spends the model's rp. On enable the list scrolls to the saved skin, and on
 * disable the chosen skin's key is written back to the model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using MagneticScrollView;


public class SkinSelector : MonoBehaviour {
    [SerializeField]
    private SkinsConfig skinsConfig;
    [SerializeField]
    private SkinSlotItem baseSkinSlotItem;

    [SerializeField]
    Transform container;
    [SerializeField]
    MagneticScrollRect scrollRect;
    [SerializeField]
    Button unlockButton;

    public GameObject SelectedSkinSlot { get; protected set; }

    /// <summary>
    /// Maps each skin key to its slot index, so a saved key can be scrolled back into view.
    /// </summary>
    Dictionary<string, int> skinItemMap = new Dictionary<string, int>();

    void InitSkinList() {
        skinItemMap.Clear();
        foreach (Transform oldSlot in container) {
            // Destroy takes effect at the end of the frame, so old slots linger until then.
            Destroy(oldSlot.gameObject);
        }
        var list = skinsConfig.skinList;

        int index = 0;
        foreach(var skinData in list) {
            CreateSlotItem(skinData);
            // Keys must be unique: Dictionary.Add throws on a repeated key, which stops the rest
            // of the list from being built.
            skinItemMap.Add(skinData.key, index);
            index++;
        }
    }

    GameObject CreateSlotItem(SkinData data) {
        var go = Instantiate<GameObject>(baseSkinSlotItem.gameObject);
        go.transform.SetParent(container);
        go.transform.localScale = Vector3.one;
        go.GetComponent<SkinSlotItem>().SetData(data);
        // Locked slots get their mask and cost view switched on.
        go.GetComponent<SkinSlotItem>().SetUnlocked(SkinUnlocked(data.key));
        return go;
    }

    void RefreshUnlockedView() {
        if (CurrentPointer != null) {
            var tempSlot = CurrentPointer.GetComponent<SkinSlotItem>();
            if (tempSlot != null) {
                bool unlocked = SkinUnlocked(tempSlot.HoldData.key);
                // The unlock button shows only while the pointed slot is still locked.
                unlockButton.gameObject.SetActive(!unlocked);
                CurrentPointer.GetComponent<SkinSlotItem>().SetUnlocked(unlocked);
            }
        }
    }

    private void Start() {
        scrollRect.onSelectionChange.AddListener(OnSelectedSkinChange);
    }

    GameObject CurrentPointer { get; set; }

    /// <summary>
    /// The pointer always follows the scroll, but the chosen slot moves only to unlocked skins.
    /// Scrolling onto a locked skin therefore keeps the previous choice.
    /// </summary>
    void OnSelectedSkinChange(GameObject currentPointer) {
        if (currentPointer != null) {
            var tempSlot = currentPointer.GetComponent<SkinSlotItem>();
            if (tempSlot != null) {
                bool unlocked = SkinUnlocked(tempSlot.HoldData.key);
                if (unlocked) {
                    SelectedSkinSlot = currentPointer;
                }
            }
        }

        CurrentPointer = currentPointer;
        RefreshUnlockedView();
    }

    bool SkinUnlocked(string key) {
        // Key "0" is unlocked without consulting the model.
        if (key == "0") return true;
        return PlayerModel.instance.Data.unlockedSkins.Contains(key);
    }

    /// <summary>
    /// Slots are rebuilt, the old ones removed, each time the panel opens, and the model is created
    /// first since SkinUnlocked reads it.
    /// </summary>
    void OnEnable() {
        PlayerModel.Create();
        InitSkinList();
        LoadSelectSkin();
    }

    private void OnDisable() {
        SaveSelectSkin();
    }

    void LoadSelectSkin() {
        StartCoroutine(ScrollToLastSelected());
    }

    IEnumerator ScrollToLastSelected() {
        // Waits one frame, by which time the slots destroyed in InitSkinList are gone, before
        // looking up the saved key. An unknown key leaves the scroll where it is.
        yield return null;
        var lastSelect = PlayerModel.instance.Data.lastSelectedSkin;
        int index;
        if (skinItemMap.TryGetValue(lastSelect, out index)) {
            scrollRect.ScrollTo(index);
        }
    }

    void SaveSelectSkin() {
        try {
            // With no slot chosen, this throws and the exception is caught, so the saved key stays
            // as it was.
            var skinSlot = SelectedSkinSlot.GetComponent<SkinSlotItem>();
            var key = skinSlot.HoldData.key;
            PlayerModel.instance.Data.lastSelectedSkin = key;
        }
        catch(Exception) {

        }
    }

    private void Awake() {
        PlayerModel.Create();
    }

    public void UnlockCurrentSkin() {
        if (CurrentPointer != null) {
            var tempSlot = CurrentPointer.GetComponent<SkinSlotItem>();
            if (tempSlot != null) {
                bool unlocked = SkinUnlocked(tempSlot.HoldData.key);
                if (!unlocked) {
                    var skinData = skinsConfig.skinList.Find(x => x.key == tempSlot.HoldData.key);
                    if (skinData != null) {
                        int cost = skinData.cost;
                        int rp = PlayerModel.instance.Data.rp;

                        // With 500 rp and a 300 cost, the skin is unlocked and 200 rp remain. With
                        // too little rp, nothing changes.
                        if (rp >= cost) {
                            PlayerModel.instance.Data.rp -= cost;
                            PlayerModel.instance.Data.unlockedSkins.Add(tempSlot.HoldData.key);

                            SelectedSkinSlot = CurrentPointer; // last selected between choose or buy.

                            RefreshUnlockedView();
                            if(AnalyticsManager.Instance != null) {
                                AnalyticsManager.Instance.OnBuySkins(tempSlot.HoldData.key);
                            }
                        }
                    }
                }
            }
        }
    }
}
