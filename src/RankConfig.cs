/*
 * ScriptableObject asset whose rankDataList pairs each Rank with a display name and sprite.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ranksConfig", order = 0)]
public class RanksConfig : ScriptableObject
{
    public List<RankData> rankDataList;
}

[System.Serializable]
public class RankData
{
    public Rank rank;
    public string rankName;
    public Sprite rankSprite;
}
