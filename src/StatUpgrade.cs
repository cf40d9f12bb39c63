/*
 * Manages upgrading one player stat, chosen by statMask, paid for with RP from the PlayerModel.
 * Awake creates the reactive Level, so other components can subscribe from Start on. Start loads
 * the saved level, and TryUpgrade checks the cost, deducts RP, raises or creates the matching
 * StatData and reports to analytics when it is present.
 */
using UnityEngine;
using UniRx;
using System;

public class StatUpgrade : MonoBehaviour
{
    /// <summary>
    /// Mirrors the level stored in upgradedStats for this stat, so views can react to upgrades.
    /// </summary>
    public IReactiveProperty<int> Level { get; protected set; }

    public PlayerStat statMask;

    private void Awake()
    {
        PlayerModel.Create();

        Level = new ReactiveProperty<int>();
    }

    private void Start()
    {
        LoadSavedStat();
    }

    private void LoadSavedStat()
    {
        try
        {
            StatData data = PlayerModel.instance.Data.upgradedStats.Find(x => x.type == statMask);

            // With no saved entry the level stays at its default of 0.
            if (data != null)
            {
                int level =  data.level;
                Level.Value = level;
            }
        }
        catch (Exception)
        {
            // Any exception while reading, such as a null upgradedStats list, leaves the level at
            // 0.
            Level.Value = 0;
        }
    }


    public void TryUpgrade()
    {
        // The cap of 20 matches StatData.MAX_LEVEL, so at level 20 the call does nothing.
        if(Level.Value<20)
        {
            int cost = GetUpgradeCost();
            int currentMoney = PlayerModel.instance.Data.rp;

            if(currentMoney < cost)
            {
                Debug.Log("Not enough money for upgrade stat");
                return;
            }

            try
            {
                // RP is deducted before the entry is looked up, at the same cost as the check
                // above.
                PlayerModel.instance.Data.rp -= GetUpgradeCost();

                StatData data = PlayerModel.instance.Data.upgradedStats.Find(x => x.type == statMask);

                if (data != null)
                {
                    data.level += 1;
                    Level.Value = data.level;

                    if (AnalyticsManager.Instance != null)
                    {
                        AnalyticsManager.Instance.OnPlayerUpgrade(statMask.ToString(), Level.Value);
                    }
                }
                else
                {
                    // The first upgrade of a stat adds a new entry at level 1.
                    PlayerModel.instance.Data.upgradedStats.Add(new StatData() { type = this.statMask, level = 1 });
                    Level.Value = 1;

                    if (AnalyticsManager.Instance != null)
                    {
                        AnalyticsManager.Instance.OnPlayerUpgrade(statMask.ToString(), Level.Value);
                    }
                }
            }
            catch (Exception)
            {
                Level.Value = 0;
            }
            
        }

        
    }


    private int GetUpgradeCost()
    {
        int level = 0;
        StatData data = PlayerModel.instance.Data.upgradedStats.Find(x => x.type == statMask);

        if (data != null)
        {
            
            level = data.level;
        }

        // Cost rises by 1000 per level: level 0 costs 1000 to upgrade, level 4 costs 5000, and the
        // last step from 19 costs 20000.
        return (level + 1) * 1000;
    }
}
