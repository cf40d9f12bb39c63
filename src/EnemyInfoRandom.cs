/*
 * Builds a random item loadout and a rank display for an AI opponent of a given level. RandomInit
 * looks up the rank art and takes per-tier item counts from LevelItemConfig.bundles. It fills up
 * to six items, placing one or two armor pieces before damage items, may swap one item for a boot
 * of the same tier, and passes the list to the inventory.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Lean.Pool;

public class EnemyInfoRandom : MonoBehaviour
{
	public ItemInfoConfig configs;
    public RanksConfig rankConfigs;
	public CharacterInventory inventory;

    [SerializeField]
    private Image rankImage;

    [SerializeField]
    private Text rankText;

	public List<ItemInfo> HoldItems { get; protected set;}

	public void RandomInit(int level = 0)
	{
		int money = Mathf.RoundToInt(500 + level * 500 * UnityEngine.Random.Range(1f, 1.2f));

        var bootItems = configs.configs.FindAll (x => x.logicType == ItemLogicType.Boot && !x.disableOnShop);
        var botDamages = configs.configs.FindAll (x => x.logicType == ItemLogicType.Damage && !x.disableOnShop);
        var botDefs = configs.configs.FindAll (x => x.logicType == ItemLogicType.Def && !x.disableOnShop);
		var normalItems = configs.configs.FindAll (x => x.logicType != ItemLogicType.Boot && !x.disableOnShop);


        // The level is clamped to 0..27 both here and for the bundle index, so out-of-range levels
        // reuse the end entries; a rank with no config entry shows as Unranked.
        var rank = (Rank)Mathf.Clamp(level, 0, 27);
        Debug.Log("Rank : " + rank);
        RankData rankData = rankConfigs.rankDataList.Find(x => x.rank == rank);
        if (rankData != null)
        {
            rankImage.sprite = rankData.rankSprite;
            rankText.text = rankData.rankName;
        }
        else
        {
            rankImage.sprite = null;
            rankText.text = "Unranked";
        }

		var selectedBundle = LevelItemConfig.bundles [Mathf.Clamp (level, 0, 27)];

		HoldItems = new List<ItemInfo> ();
		// Even odds of a boot, and 1 or 2 armor pieces, because the integer Range excludes its
		// upper bound.
		bool haveBoot = UnityEngine.Random.Range (0, 2) == 0;
		int totalArmor = UnityEngine.Random.Range (1, 3);
		int numArmor = 0;
		
		// Tiers fill from lowest to highest and armor is taken first, so armor comes from the
		// lowest tiers in the bundle. Example: level 13 (1, 3, 2) with two armor gives tier-0
		// armor, tier-1 armor, two tier-1 damage items and two tier-2 damage items. Each filtered
		// list needs at least one item for the tiers it is used for.
		for (int i = 0; i < selectedBundle.level0; i++) {
			if (HoldItems.Count < 6) {
				if (numArmor < totalArmor)
                {
                    var items = botDefs.FindAll(x => x.logicLevel == 0);
					HoldItems.Add (items [UnityEngine.Random.Range (0, items.Count)]);
					numArmor++;
				}
				else 
				{
                    var items = botDamages.FindAll(x => x.logicLevel == 0);
					HoldItems.Add (items [UnityEngine.Random.Range (0, items.Count)]);
				}
			}
		}

		for (int i = 0; i < selectedBundle.level1; i++) {
			if (HoldItems.Count < 6) {
				if (numArmor < totalArmor)
				{
					var items = botDefs.FindAll (x => x.logicLevel == 1);
					HoldItems.Add (items [UnityEngine.Random.Range (0, items.Count)]);
					numArmor++;
				}
				else 
				{
					var items = botDamages.FindAll (x => x.logicLevel == 1);
					HoldItems.Add (items [UnityEngine.Random.Range (0, items.Count)]);
				}
			}
		}

		for (int i = 0; i < selectedBundle.level2; i++) {
			if (HoldItems.Count < 6) {
				if (numArmor < totalArmor)
				{
					var items = botDefs.FindAll (x => x.logicLevel == 2);
					HoldItems.Add (items [UnityEngine.Random.Range (0, items.Count)]);
					numArmor++;
				}
				else 
				{
					var items = botDamages.FindAll (x => x.logicLevel == 2);
					HoldItems.Add (items [UnityEngine.Random.Range (0, items.Count)]);
				}
			}
		}

		for (int i = 0; i < selectedBundle.level3; i++) {
			if (HoldItems.Count < 6) {
				if (numArmor < totalArmor)
				{
					var items = botDefs.FindAll (x => x.logicLevel == 3);
					HoldItems.Add (items [UnityEngine.Random.Range (0, items.Count)]);
					numArmor++;
				}
				else 
				{
					var items = botDamages.FindAll (x => x.logicLevel == 3);
					HoldItems.Add (items [UnityEngine.Random.Range (0, items.Count)]);
				}
			}
		}
		
		if (haveBoot && HoldItems.Count >= 2) {
			// Index 0 is never replaced; it holds the first item added, which is armor because
			// totalArmor is at least 1. The boot matches the replaced item's tier and goes to the
			// end of the list. If no boot exists for that tier, nothing changes.
			var oldItem = HoldItems [UnityEngine.Random.Range (1, HoldItems.Count)];
			int bootLevel = Mathf.Clamp (oldItem.logicLevel, 0, 3);
            var newItems = bootItems.FindAll(x => x.logicLevel == bootLevel);
			if (newItems != null && newItems.Count > 0) {
				var newItem = newItems [UnityEngine.Random.Range (0, newItems.Count)];
				HoldItems.Remove (oldItem);
				HoldItems.Add (newItem);
			}
		}

		inventory.InitItem (HoldItems);
	}

	/// <summary>
	/// Orders items by ascending price; equal prices compare as 0.
	/// </summary>
	public class ItemCostComparer : IComparer<ItemInfo> 
	{
		public int Compare(ItemInfo f, ItemInfo s)
		{
			if(f.price < s.price)
			{
				return -1;
			}
			else if(f.price > s.price)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}
	}
}
