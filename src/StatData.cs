/*
 * One upgradeable stat and its level, stored in the player's data.
 */
using System;

[Serializable]
public class StatData
{
    /// <summary>
    /// Highest level a stat can reach; StatUpgrade enforces it with the literal 20.
    /// </summary>
    public const int MAX_LEVEL = 20;

    public PlayerStat type;
    public int level;
}
