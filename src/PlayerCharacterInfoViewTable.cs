/*
 * Builds the player's displayed stats from items, stat upgrades, AI rank level, bonuses from
 * unlocked skins and an optional 10% match bonus.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Lean.Pool;

public class PlayerCharacterInfoViewTable : CharacterInfoViewTable
{
    [SerializeField]
    private PreAIMatchControl preAiMatchControler;

    [SerializeField]
    private SkinsConfig skinsConfig;

    public override CharacterParams GetFinalParams()
    {
        // Without a PreAIMatchControl the 10% bonus is off.
        bool isBonus10 = preAiMatchControler != null ? preAiMatchControler.IsBonus10 : false;

        float bonus10PercentStat = 0f;

        if (isBonus10)
        {
            bonus10PercentStat = 0.10f;
        }

        List<BonusParams> bonusParams = new List<BonusParams>();

        // Each unlocked skin key is looked up in the skin config. Keys with no match are skipped,
        // and a null list adds no skin bonuses.
        if (PlayerModel.instance.Data.unlockedSkins != null)
        {
            foreach (string skin in PlayerModel.instance.Data.unlockedSkins)
            {
                SkinData skinData = skinsConfig.skinList.Find(x => x.key == skin);

                if (skinData != null)
                {
                    bonusParams.Add(skinData.bonusParams);
                }
            }
        }

        // The rank is cast straight from aiRankLevel without clamping, unlike the rank image and
        // text views. Level 12 becomes (Rank)12.
        CharacterParams p = Character.BuildCharacterParamsWithItem(Character.baseParams, inventory.HoldItems, PlayerModel.instance.Data.upgradedStats, (Rank)PlayerModel.instance.Data.aiRankLevel, bonusParams, bonus10PercentStat);

        return p;
    }

    private void Awake()
    {
        PlayerModel.Create();
    }

}
