using System;

/// <summary>
/// Stat bonuses of an item or a skin; flat points, percents of the base stat and percents of the
/// bonus stat.
/// </summary>
[Serializable]
public class BonusParams
{
    public float bonusAdPoint;
    public float bonusAdBasePercent;
    public float bonusAdBonusPercent;
    public float bonusApPoint;
    public float bonusHpPoint;
    public float bonusHpBasePercent;
    public float bonusHpBonusPercent;
    public float bonusAdArmorPoint;
    public float bonusAdArmorBasePercent;
    public float bonusAdArmorBonusPercent;
    public float bonusApArmorPoint;
    public float bonusSpeedPoint;
    public float bonusSpeedBasePercent;
    public float bonusCoolDownPercent;
    public float bonusCritRatePercent;
    public float bonusCritDamagePercent;
    public float bonusAdPenPoint;
    public float bonusAdPenPercent;
    public float bonusApPenPoint;
    public float lifeSteal;
    public float goldPercent;
    public float bonusSDamagePoint;
    public float critDamageReduce;
    public float damageReduce;
    public float damageIncrease;
    public float spellCooldownPercent;
}
