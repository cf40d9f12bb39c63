/*
 * Runtime ScriptableObject holding each side's rank and held items, plus the player's bonus stats,
 * a bonus flag and SkinBonus. All values are auto-properties, which Unity does not serialize, so
 * they are not stored in the asset.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "aiGameplayParams", order = 1)]
public class AiGameplayParams : ScriptableObject
{
    public Rank EnemyRank
    {
        get; set;
    }
    public List<ItemInfo> EnemyHoldItems
    {
        get; protected set;
    }
    public Rank PlayerRank
    {
        get; set;
    }
    public List<ItemInfo> PlayerHoldItems
    {
        get;
        set;
    }
    public bool AllStatBonus10
    {
        get;
        set;
    }
    public List<StatData> PlayerBonusStats
    {
        get;
        set;
    }

    public float SkinBonus { get; set; }
}
