/*
 * Turns base stats plus items, player stat levels, skins, rank and an all-stat bonus (or, for AI,
 * a level and rank points) into final CharacterParams, then applies them to this object's health,
 * shooter, flash skill and movement. The two static Build methods only calculate; SetParams stores
 * their result in FinalParams and pushes it into sibling components. When Health.IsDie turns true,
 * it plays a random death clip and reports the character to the gameplay event hub. If the final
 * params carry the AutoSlow_15 passive, it also gives opposing characters a permanent slow.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UniRx;

public class Character : MonoBehaviour
{
    /// <summary>
    /// Clips picked at random on death; a null or empty array means the death is silent.
    /// </summary>
    public AudioClip[] deathSounds;
    /// <summary>
    /// Receives CharacterDeath(this) in OnDeath, so it must be assigned before the character can
    /// die.
    /// </summary>
    [SerializeField] private GamePlayEventHub gameplayEventHub;

    /// <summary>
    /// Set only through SetParams and null until its first call.
    /// </summary>
    public CharacterParams FinalParams { get; protected set; }
    public BonusParams bonusParams = new BonusParams();

    /// <summary>
    /// Starting stats for players, from which the Build methods scale ad, adArmor and hp and add to
    /// speed. Its speed equals CharacterMove.baseSpeed, so a player with no speed bonus ends up
    /// with an AddMoveSpeedPoint of 0.
    /// </summary>
    public static readonly CharacterParams baseParams = new CharacterParams
    {
        ad = 69,
        ap = 0,
        speed = 350,
        adArmor = 20,
        apArmor = 20,
        critRate = 0,
        hp = 250,
        lifeSteal = 0,
    };

    /// <summary>
    /// Weaker starting stats for AI opponents, e.g., 180 hp against the player's 250.
    /// </summary>
    public static readonly CharacterParams aiBaseParams = new CharacterParams
    {
        ad = 60,
        ap = 0,
        speed = 350,
        adArmor = 15,
        apArmor = 15,
        critRate = 0,
        hp = 180,
        lifeSteal = 0,
    };

    /// <summary>
    /// Resets both max and current hp to the new value, so calling this mid-fight fully heals, and
    /// hands the cooldowns and the speed on to the shooter, the flash and the move.
    /// </summary>
    public void SetParams(CharacterParams fParams)
    {
        // Stored first because UpdateHp and SetEffectOnOthers both read FinalParams.
        FinalParams = fParams;
        UpdateHp();
        // CharacterShooter, FlashSkill and CharacterMove are fetched with GetComponent here, so
        // all three must be on this object.
        GetComponent<CharacterShooter>().cooldownPercent = FinalParams.cooldown;
        GetComponent<FlashSkill>().cooldownPercent = FinalParams.commonSpeelCooldown;
        // CharacterMove takes speed as an offset from its base, e.g., a final speed of 385 becomes
        // 35 bonus points.
        GetComponent<CharacterMove>().AddMoveSpeedPoint.Value = FinalParams.speed - CharacterMove.baseSpeed;
        SetEffectOnOthers();
    }

    void Start()
    {
        var health = GetComponent<Health>();
        // OnDeath runs for each true value IsDie emits; false values are ignored.
        health.IsDie.Subscribe(x => {
            if (x)
            {
                OnDeath();
            }
        });
    }

    private void UpdateHp()
    {
        Debug.Log("Update hp : " + FinalParams.hp);
        var health = GetComponent<Health>();
        health.MaxHpValue.Value = FinalParams.hp;
        health.HpValue.Value = FinalParams.hp;
    }

    /// <summary>
    /// When AutoSlow_15 is among the passives, gives each character whose mask differs from this
    /// one a SlowForeverEffect with a 0.15 ratio. A character that already has the effect is left
    /// as it is, so calling SetParams again neither stacks the slow nor changes its ratio.
    /// </summary>
    private void SetEffectOnOthers()
    {
        if (FinalParams.itemPassive != null)
        {
            //auto slowdown
            if (FinalParams.itemPassive.Contains(ItemPassive.AutoSlow_15))
            {
                var allCharacter = FindObjectsOfType<Character>();
                if (allCharacter != null)
                {
                    var allCharacterList = allCharacter.ToList();
                    // Characters sharing this mask, this one included, get no slow.
                    var otherPlayer = allCharacterList.FindAll(x => x.GetMask() != GetMask());
                    if (otherPlayer != null)
                    {
                        foreach (var item in otherPlayer)
                        {
                            var slowEffect = item.GetComponent<SlowForeverEffect>();
                            if (slowEffect == null)
                            {
                                slowEffect = item.gameObject.AddComponent<SlowForeverEffect>();
                                slowEffect.slowRatio = 0.15f;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the mask of this object's CharacterIndentify; if there is none, reading mask throws
    /// and the catch falls through to Undefined.
    /// </summary>
    public CharacterIndentify.CharacterMask GetMask()
    {
        try
        {
            return GetComponent<CharacterIndentify>().mask;
        }catch
        {

        }
        return CharacterIndentify.CharacterMask.Undefined;
    }

    private void OnDeath()
    {
        if (deathSounds != null && deathSounds.Length > 0)
        {
            // Random.Range on ints excludes its upper bound, so any index from 0 to Length-1 can
            // play; the clip sounds at the main camera's position.
            AudioSource.PlayClipAtPoint(deathSounds[Random.Range(0, deathSounds.Length)], Camera.main.transform.position);
        }
        gameplayEventHub.CharacterDeath(this);
    }

    /// <summary>
    /// Builds player params in a fixed order: sum item and skin bonuses and collect distinct item
    /// passives, add 2% per stat level, the rank and AllStatbonus, turn passives into flat bonuses,
    /// then combine with startParams and clamp. Null lists are skipped, so
    /// BuildCharacterParamsWithItem(baseParams, null) yields ad 69 (0 × 1 + 1 × 69) and cooldown 0.
    /// </summary>
    public static CharacterParams BuildCharacterParamsWithItem(CharacterParams startParams, List<ItemInfo> holdItems
        , List<StatData> statDatas = null, Rank rank = Rank.Unranked, List<BonusParams> skinBonus = null, float AllStatbonus = 0)
    {
        BonusParams bonus = new BonusParams();
        List<ItemPassive> passives = new List<ItemPassive>();
        if (holdItems != null)
        {
            foreach(var item in holdItems)
            {
                BonusParams p = item.bonus;
                bonus.bonusAdPoint += p.bonusAdPoint;
                bonus.bonusAdBasePercent += p.bonusAdBasePercent;
                bonus.bonusAdBonusPercent += p.bonusAdBonusPercent;
                bonus.bonusApPoint += p.bonusApPoint;
                bonus.bonusHpPoint += p.bonusHpPoint;
                bonus.bonusAdArmorPoint += p.bonusAdArmorPoint;
                bonus.bonusApArmorPoint += p.bonusApArmorPoint;
                bonus.bonusSpeedPoint += p.bonusSpeedPoint;
                bonus.bonusSpeedBasePercent += p.bonusSpeedBasePercent;
                bonus.bonusCoolDownPercent += p.bonusCoolDownPercent;
                bonus.bonusCritRatePercent += p.bonusCritRatePercent;
                bonus.bonusAdPenPoint += p.bonusAdPenPoint;
                bonus.bonusApPenPoint += p.bonusApPenPoint;
                bonus.lifeSteal += p.lifeSteal;
                if (item.itemPassive != null && item.itemPassive.Count > 0)
                {
                    foreach (var pv in item.itemPassive)
                    {
                        // Each passive is kept once, so two items with the same passive grant its
                        // bonus only once below.
                        if (!passives.Contains(pv))
                        {
                            passives.Add(pv);
                        }
                    }
                }
            }
        }

        //自身レベルでボーナス加算
        if (statDatas != null)
        {
            foreach (var statInfo in statDatas)
            {
                if (statInfo.type == PlayerStat.damage)
                {
                    // Each level adds 2%: damage level 5 adds 0.10 to both the bonus and the base
                    // ad multipliers.
                    bonus.bonusAdBonusPercent += (float)(statInfo.level * 2) / 100f;
                    bonus.bonusAdBasePercent += (float)(statInfo.level * 2) / 100f;
                }
                else if (statInfo.type == PlayerStat.hp)
                {
                    bonus.bonusHpBasePercent += (float)(statInfo.level * 2) / 100f;
                    bonus.bonusHpBonusPercent += (float)(statInfo.level * 2) / 100f;
                }
                else if (statInfo.type == PlayerStat.speed)
                {
                    // Speed levels raise only the base multiplier; flat speed points are not
                    // scaled.
                    bonus.bonusSpeedBasePercent += (float)(statInfo.level * 2) / 100f;
                }
                else if (statInfo.type == PlayerStat.gold)
                {
                    bonus.goldPercent += (float)(statInfo.level * 2) / 100f;
                }
                else if (statInfo.type == PlayerStat.crit_damage)
                {
                    bonus.bonusCritDamagePercent += (float)(statInfo.level * 2) / 100f;
                }
            }
        }

        //スキン
        if (skinBonus != null)
        {
            // Skin bonuses add the same fields as items but bring no passives.
            foreach(var skin in skinBonus)
            {
                bonus.bonusAdPoint += skin.bonusAdPoint;
                bonus.bonusAdBasePercent += skin.bonusAdBasePercent;
                bonus.bonusAdBonusPercent += skin.bonusAdBonusPercent;
                bonus.bonusApPoint += skin.bonusApPoint;
                bonus.bonusHpPoint += skin.bonusHpPoint;
                bonus.bonusAdArmorPoint += skin.bonusAdArmorPoint;
                bonus.bonusApArmorPoint += skin.bonusApArmorPoint;
                bonus.bonusSpeedPoint += skin.bonusSpeedPoint;
                bonus.bonusSpeedBasePercent += skin.bonusSpeedBasePercent;
                bonus.bonusCoolDownPercent += skin.bonusCoolDownPercent;
                bonus.bonusCritRatePercent += skin.bonusCritRatePercent;
                bonus.bonusAdPenPoint += skin.bonusAdPenPoint;
                bonus.bonusApPenPoint += skin.bonusApPenPoint;
                bonus.lifeSteal += skin.lifeSteal;
            }
        }

        // Adds the rank's integer enum value divided by 100 to the armor base multiplier, e.g., a
        // value of 5 gives +0.05; Unranked and anything ordered below it add nothing.
        if (rank > Rank.Unranked)
        {
            bonus.bonusAdArmorBasePercent += ((float)rank/100);
        }

        // One value goes into the ad, hp, speed and crit-damage multipliers; zero or negative
        // values are ignored.
        if (AllStatbonus > 0)
        {
            bonus.bonusAdBonusPercent += AllStatbonus;
            bonus.bonusAdBasePercent += AllStatbonus;
            bonus.bonusHpBasePercent += AllStatbonus;
            bonus.bonusSpeedBasePercent += AllStatbonus;
            bonus.bonusCritDamagePercent += AllStatbonus;
        }

        //Special passives
        bonus.bonusSDamagePoint += passives.Contains(ItemPassive.TrueDamage_10) ? 10 : 0;
        // Tiers of different passives stack: TrueDamage_10 and TrueDamage_20 together give 30 true
        // damage, while ArmorPen_30 and ArmorPen_45 sum to 0.75 and are then clamped to 0.45.
        bonus.bonusSDamagePoint += passives.Contains(ItemPassive.TrueDamage_20) ? 20 : 0;
        bonus.bonusSDamagePoint += passives.Contains(ItemPassive.TrueDamage_50) ? 50 : 0;
        bonus.bonusCritDamagePercent += passives.Contains(ItemPassive.Crit_Damage_50) ? 0.5f : 0;
        bonus.bonusAdPenPercent += passives.Contains(ItemPassive.ArmorPen_30) ? 0.3f : 0;
        bonus.bonusAdPenPercent += passives.Contains(ItemPassive.ArmorPen_45) ? 0.45f : 0;
        bonus.critDamageReduce += passives.Contains(ItemPassive.ReduceCritDamage_10) ? 0.1f : 0;
        bonus.critDamageReduce += passives.Contains(ItemPassive.ReduceCritDamage_20) ? 0.2f : 0;
        bonus.damageReduce += passives.Contains(ItemPassive.ReduceDamage_5) ? 0.05f : 0;
        bonus.damageIncrease += passives.Contains(ItemPassive.Increase_Damage_20) ? 0.2f : 0;
        bonus.spellCooldownPercent += passives.Contains(ItemPassive.ReduceSpellCooldown_10) ? 0.1f : 0;
        bonus.spellCooldownPercent += passives.Contains(ItemPassive.ReduceSpellCooldown_20) ? 0.2f : 0;

        //パラメータを計算して返す
        CharacterParams baseParams = startParams;
        // Flat points are scaled by the bonus percent and the base stat by the base percent: base
        // ad 69, one item with +20 ad and damage level 5 give 20 × 1.1 + 69 × 1.1 = 97.9.
        float bonusAd = bonus.bonusAdPoint * (bonus.bonusAdBonusPercent+1) + (bonus.bonusAdBasePercent+1) * baseParams.ad;
        float bonusAdArmor = bonus.bonusAdArmorPoint * (bonus.bonusAdArmorBonusPercent + 1) + (bonus.bonusAdArmorBasePercent+1) * baseParams.adArmor;
        float bonusHp = bonus.bonusHpPoint * (bonus.bonusHpBonusPercent + 1) + (bonus.bonusHpBasePercent+1) * baseParams.hp;
        // Speed scales only the base and then adds flat points, e.g., 350 × 1.1 + 10 = 395.
        float bonusSpeed = (bonus.bonusSpeedBasePercent + 1) * baseParams.speed + bonus.bonusSpeedPoint;
        // Each percentage is clamped to its own cap, such as 0.4 for cooldown and 0.6 for damage
        // reduction, so stacking past a cap has no effect and negative sums become 0.
        float bonusCoolDownPercent = Mathf.Clamp(bonus.bonusCoolDownPercent, 0, 0.4f);
        float bonusCritRate = Mathf.Clamp(bonus.bonusCritRatePercent, 0, 1);
        float bonusCritDamage = Mathf.Clamp(bonus.bonusCritDamagePercent, 0, 1);
        float bonusArmorPenPercent = Mathf.Clamp(bonus.bonusAdPenPercent, 0, 0.45f);
        float bonusArmorPenPoint = Mathf.Clamp(bonus.bonusAdPenPoint, 0, 60);
        float bonusLifeSteal = Mathf.Clamp(bonus.lifeSteal, 0, 0.5f);
        float critDamageReducePercent = bonus.critDamageReduce;
        float damageReducePercent = Mathf.Clamp(bonus.damageReduce, 0, 0.6f);
        float damageIncreasePercent = Mathf.Clamp(bonus.damageIncrease, 0, 0.5f);
        float spellCooldownPercent = Mathf.Clamp(bonus.spellCooldownPercent, 0, 0.5f);
        float truedamage = bonus.bonusSDamagePoint;

        // Fields not assigned below, such as ap and apArmor, keep the values from startParams.
        CharacterParams returnValue = startParams;
        returnValue.ad = bonusAd;
        returnValue.adArmor = bonusAdArmor;
        returnValue.hp = bonusHp;
        returnValue.speed = bonusSpeed;
        returnValue.cooldown = bonusCoolDownPercent;
        returnValue.critRate = bonusCritRate;
        returnValue.critDamageBonus = bonusCritDamage;
        returnValue.adPenPercent = bonusArmorPenPercent;
        returnValue.adPen = bonusArmorPenPoint;
        returnValue.lifeSteal = bonusLifeSteal;
        returnValue.critDamageReducePercent = critDamageReducePercent;
        returnValue.damageReducePercent = damageReducePercent;
        returnValue.damageIncreasePercent = damageIncreasePercent;
        // The returned params carry the distinct passive list, which SetEffectOnOthers later
        // checks for AutoSlow_15.
        returnValue.itemPassive = passives;
        returnValue.commonSpeelCooldown = spellCooldownPercent;
        returnValue.sDamage = truedamage;
        return returnValue;
    }

    /// <summary>
    /// Runs the same pipeline as the player version without stat levels, skins, rank multiplier or
    /// all-stat bonus; AI strength comes from flat points driven by aiLevel and rankPoint.
    /// </summary>
    public static CharacterParams BuildAiCharacterParamsWithItem(CharacterParams startParams, List<ItemInfo> holdItems
        , int aiLevel, int rankPoint)
    {
        BonusParams bonus = new BonusParams();
        List<ItemPassive> passives = new List<ItemPassive>();
        if (holdItems != null)
        {
            foreach (var item in holdItems)
            {
                BonusParams p = item.bonus;
                bonus.bonusAdPoint += p.bonusAdPoint;
                bonus.bonusAdBasePercent += p.bonusAdBasePercent;
                bonus.bonusAdBonusPercent += p.bonusAdBonusPercent;
                bonus.bonusApPoint += p.bonusApPoint;
                bonus.bonusHpPoint += p.bonusHpPoint;
                bonus.bonusAdArmorPoint += p.bonusAdArmorPoint;
                bonus.bonusApArmorPoint += p.bonusApArmorPoint;
                bonus.bonusSpeedPoint += p.bonusSpeedPoint;
                bonus.bonusSpeedBasePercent += p.bonusSpeedBasePercent;
                bonus.bonusCoolDownPercent += p.bonusCoolDownPercent;
                bonus.bonusCritRatePercent += p.bonusCritRatePercent;
                bonus.bonusAdPenPoint += p.bonusAdPenPoint;
                bonus.bonusApPenPoint += p.bonusApPenPoint;
                bonus.lifeSteal += p.lifeSteal;
                if (item.itemPassive != null && item.itemPassive.Count > 0)
                {
                    foreach (var pv in item.itemPassive)
                    {
                        if (!passives.Contains(pv))
                        {
                            passives.Add(pv);
                        }
                    }
                }
            }
        }

        //add bonus by level
        if (aiLevel > 0)
        {
            // Level 10 adds 500 hp, 30 ad, 25 speed points and 0.15 crit rate.
            bonus.bonusHpPoint += (float)aiLevel * 50;
            bonus.bonusAdPoint += (float)aiLevel * 3;
            bonus.bonusAdArmorPoint += (float)3;
            bonus.bonusSpeedPoint += (float)aiLevel * 2.5f;
            bonus.bonusCritRatePercent += (float)aiLevel * 0.015f;
            // Only one tier applies: level 25 gets 0.25 damage reduction and another 750 hp (2000
            // bonus hp in all, 2180 on aiBaseParams), level 18 gets 0.09 and 180 hp, and levels
            // under 16 get neither.
            if(aiLevel >= 21)
            {
                bonus.damageReduce += Mathf.Clamp((aiLevel * 0.01f),0,0.6f);
                bonus.bonusHpPoint += (float)aiLevel * 30;

            }else if(aiLevel >= 16)
            {
                bonus.damageReduce += Mathf.Clamp((aiLevel * 0.005f),0,0.6f);
                bonus.bonusHpPoint += (float)aiLevel * 10;
            }
        }

        // At 100 rank points or more, armor and hp grow with the AI level, e.g., level 10 adds 20
        // armor points and 200 hp; with aiLevel 0 this adds nothing.
        if(rankPoint >= 100)
        {
            bonus.bonusAdArmorPoint += (float)aiLevel * 2;
            bonus.bonusHpPoint += (float)aiLevel * 20;
        }

        //Special passives
        bonus.bonusSDamagePoint += passives.Contains(ItemPassive.TrueDamage_10) ? 10 : 0;
        bonus.bonusSDamagePoint += passives.Contains(ItemPassive.TrueDamage_20) ? 20 : 0;
        bonus.bonusSDamagePoint += passives.Contains(ItemPassive.TrueDamage_50) ? 50 : 0;
        bonus.bonusCritDamagePercent += passives.Contains(ItemPassive.Crit_Damage_50) ? 0.5f : 0;
        bonus.bonusAdPenPercent += passives.Contains(ItemPassive.ArmorPen_30) ? 0.3f : 0;
        bonus.bonusAdPenPercent += passives.Contains(ItemPassive.ArmorPen_45) ? 0.45f : 0;
        bonus.critDamageReduce += passives.Contains(ItemPassive.ReduceCritDamage_10) ? 0.1f : 0;
        bonus.critDamageReduce += passives.Contains(ItemPassive.ReduceCritDamage_20) ? 0.2f : 0;
        bonus.damageReduce += passives.Contains(ItemPassive.ReduceDamage_5) ? 0.05f : 0;
        bonus.damageIncrease += passives.Contains(ItemPassive.Increase_Damage_20) ? 0.2f : 0;
        bonus.spellCooldownPercent += passives.Contains(ItemPassive.ReduceSpellCooldown_10) ? 0.1f : 0;
        bonus.spellCooldownPercent += passives.Contains(ItemPassive.ReduceSpellCooldown_20) ? 0.2f : 0;

        //パラメータを計算して返す
        CharacterParams baseParams = startParams;
        // The two Build methods share these formulas and caps line for line, so editing one
        // without the other makes players and AI diverge.
        float bonusAd = bonus.bonusAdPoint * (bonus.bonusAdBonusPercent + 1) + (bonus.bonusAdBasePercent + 1) * baseParams.ad;
        float bonusAdArmor = bonus.bonusAdArmorPoint * (bonus.bonusAdArmorBonusPercent + 1) + (bonus.bonusAdArmorBasePercent + 1) * baseParams.adArmor;
        float bonusHp = bonus.bonusHpPoint * (bonus.bonusHpBonusPercent + 1) + (bonus.bonusHpBasePercent + 1) * baseParams.hp;
        float bonusSpeed = (bonus.bonusSpeedBasePercent + 1) * baseParams.speed + bonus.bonusSpeedPoint;
        float bonusCoolDownPercent = Mathf.Clamp(bonus.bonusCoolDownPercent, 0, 0.4f);
        float bonusCritRate = Mathf.Clamp(bonus.bonusCritRatePercent, 0, 1);
        float bonusCritDamage = Mathf.Clamp(bonus.bonusCritDamagePercent, 0, 1);
        float bonusArmorPenPercent = Mathf.Clamp(bonus.bonusAdPenPercent, 0, 0.45f);
        float bonusArmorPenPoint = Mathf.Clamp(bonus.bonusAdPenPoint, 0, 60);
        float bonusLifeSteal = Mathf.Clamp(bonus.lifeSteal, 0, 0.5f);
        float critDamageReducePercent = bonus.critDamageReduce;
        float damageReducePercent = Mathf.Clamp(bonus.damageReduce, 0, 0.6f);
        float damageIncreasePercent = Mathf.Clamp(bonus.damageIncrease, 0, 0.5f);
        float spellCooldownPercent = Mathf.Clamp(bonus.spellCooldownPercent, 0, 0.5f);
        float truedamage = bonus.bonusSDamagePoint;

        CharacterParams returnValue = startParams;
        returnValue.ad = bonusAd;
        returnValue.adArmor = bonusAdArmor;
        returnValue.hp = bonusHp;
        returnValue.speed = bonusSpeed;
        returnValue.cooldown = bonusCoolDownPercent;
        returnValue.critRate = bonusCritRate;
        returnValue.critDamageBonus = bonusCritDamage;
        returnValue.adPenPercent = bonusArmorPenPercent;
        returnValue.adPen = bonusArmorPenPoint;
        returnValue.lifeSteal = bonusLifeSteal;
        returnValue.critDamageReducePercent = critDamageReducePercent;
        returnValue.damageReducePercent = damageReducePercent;
        returnValue.damageIncreasePercent = damageIncreasePercent;
        returnValue.itemPassive = passives;
        returnValue.commonSpeelCooldown = spellCooldownPercent;
        returnValue.sDamage = truedamage;
        return returnValue;
    }
}
