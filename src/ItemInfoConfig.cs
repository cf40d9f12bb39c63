/*
 * Defines the serializable data for one item, such as its price, bonus, passives and shop
 * visibility, and a ScriptableObject asset, made from the Create menu, that holds the item list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ItemInfo
{
    public int id;
    public string itemName;
    public BonusParams bonus;
    public int price;
    public string description;
    public Sprite itemSprite;
    public int logicLevel;
    public ItemLogicType logicType;

    public List<ItemPassive> itemPassive;
    
    public bool disableOnShop;

}

[CreateAssetMenu(fileName ="itemInfoConfig", order = 1)]
public class ItemInfoConfig : ScriptableObject
{
    public List<ItemInfo> configs;
}
