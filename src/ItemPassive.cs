/// <summary>
/// Special effects an item can carry; Character and DamageExecuter turn them into stats and effects.
/// </summary>
public enum ItemPassive
{
    AutoSlow_15,
    TrueDamage_10,
    TrueDamage_20,
    TrueDamage_50,
    Crit_Damage_50,
    ArmorPen_30,
    ArmorPen_45,
    ReduceCritDamage_10,
    ReduceCritDamage_20,
    ReduceDamage_5,
    Increase_Damage_20,
    ReduceSpellCooldown_10,
    ReduceSpellCooldown_20,
    Reflect_Damage_10,
    Slow_Enemy_Hit_40,
    Speed_B_20,
    Speed_B_40,
    Speed_B_60
}
