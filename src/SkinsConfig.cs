/*
 * ScriptableObject asset holding the skin list; each SkinData pairs a string key with display
 * text, a cost, sprites, a model prefab and BonusParams.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "skinsConfig", order = 0)]
public class SkinsConfig : ScriptableObject
{
    public List<SkinData> skinList;
}

[System.Serializable]
public class SkinData
{
    /// <summary>
    /// Unique key
    /// </summary>
    public string key;
    public string skinName;
    public string specialDescription;
    public int cost;
    public Sprite hudSprite;
    public Sprite skillShotSprite;
    public GameObject modelPrefab;
    public BonusParams bonusParams;
}
