using System;
using System.Collections.Generic;

/// <summary>
/// Final combat stats of a character. A struct, so BuildCharacterParamsWithItem changes a copy and
/// never the shared start params.
/// </summary>
[Serializable]
public struct CharacterParams
{
    public float ad;
    public float ap;
    public float speed;
    public float adArmor;
    public float apArmor;
    public float critRate;
    public float hp;
    public float lifeSteal;
    public float cooldown;
    public float critDamageBonus;
    public float adPenPercent;
    public float adPen;
    public float critDamageReducePercent;
    public float damageReducePercent;
    public float damageIncreasePercent;
    public float commonSpeelCooldown;
    public float sDamage;

    public List<ItemPassive> itemPassive;
}
