/*
 * Static holder for held items and the bonus flag; InitNew resets both item lists to null and the
 * flag to false.
 */
using System.Collections.Generic;
using UnityEngine;

public class PreAiStartParams
{
    public static List<ItemInfo> EnemyHoldItems { get; set; }
    public static List<ItemInfo> PlayerHoldItems { get; set; }
    public static bool IsBonus10 { get; set; }

    public static void InitNew()
    {
        EnemyHoldItems = null;
        PlayerHoldItems = null;
        IsBonus10 = false;
    }
}
