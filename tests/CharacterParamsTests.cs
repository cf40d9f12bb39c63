/*
 * Checks Character's two stat builders against numbers worked by hand.
 * BuildCharacterParamsWithItem lays item bonuses and passives, stat levels, skins, a rank and a
 * trailing fraction over Character.baseParams. BuildAiCharacterParamsWithItem does the same for
 * the computer from aiBaseParams, a level and points. Each test builds its inputs with the two
 * helpers, then checks caps, passive deduplication and each kind of growth on its own.
 */
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CharacterParamsTests
{
    /// <summary>
    /// The passives are copied into a new list, so an item given none gets an empty list rather
    /// than null.
    /// </summary>
    static ItemInfo Item(BonusParams bonus, params ItemPassive[] passives)
    {
        return new ItemInfo { bonus = bonus, itemPassive = new List<ItemPassive>(passives) };
    }

    static List<StatData> Levels(PlayerStat stat, int level)
    {
        return new List<StatData> { new StatData { type = stat, level = level } };
    }

    [Fact]
    public void ItemAndDamageLevelGiveTheCommentsExampleAndLeaveBaseParamsAlone()
    {
        var items = new List<ItemInfo> { Item(new BonusParams { bonusAdPoint = 20 }) };

        // 97.9 equals (69 + 20) × 1.1, the base ad plus the item's 20, grown by a tenth at damage
        // level 5. The next two asserts check that the base record's ad and passive list were not
        // written to.
        var result = Character.BuildCharacterParamsWithItem(Character.baseParams, items, Levels(PlayerStat.damage, 5));

        Assert.Equal(97.9f, result.ad, 3);
        Assert.Equal(69f, Character.baseParams.ad);
        Assert.Null(Character.baseParams.itemPassive);
    }

    [Fact]
    public void PercentsAreClampedAndCritDamageReductionIsNot()
    {
        var items = new List<ItemInfo>
        {
            Item(new BonusParams { bonusCoolDownPercent = 0.9f, bonusCritRatePercent = 1.5f, bonusAdPenPoint = 100f, lifeSteal = 0.9f },
                ItemPassive.ArmorPen_30, ItemPassive.ArmorPen_45, ItemPassive.Crit_Damage_50, ItemPassive.ReduceCritDamage_10,
                ItemPassive.ReduceCritDamage_20, ItemPassive.ReduceSpellCooldown_10, ItemPassive.ReduceSpellCooldown_20),
        };

        // The item drives the clamped values past their limits: cooldown 0.9 comes back as 0.4,
        // crit rate 1.5 as 1, ad pen 100 as 60 and life steal 0.9 as 0.5. Armor pen 30 and 45 give
        // 0.45, not 0.75, while the two crit-damage reductions and the two spell-cooldown passives
        // each sum to 0.3.
        var result = Character.BuildCharacterParamsWithItem(Character.baseParams, items, Levels(PlayerStat.crit_damage, 20), Rank.Unranked, null, 0.2f);

        Assert.Equal(0.4f, result.cooldown);
        Assert.Equal(1f, result.critRate);
        Assert.Equal(1f, result.critDamageBonus);
        Assert.Equal(0.45f, result.adPenPercent);
        Assert.Equal(60f, result.adPen);
        Assert.Equal(0.5f, result.lifeSteal);
        Assert.Equal(0.3f, result.critDamageReducePercent, 5);
        Assert.Equal(0.3f, result.commonSpeelCooldown, 5);
    }

    [Fact]
    public void APassiveOnTwoItemsCountsOnce()
    {
        var items = new List<ItemInfo>
        {
            Item(new BonusParams(), ItemPassive.TrueDamage_10, ItemPassive.ReduceDamage_5),
            Item(new BonusParams(), ItemPassive.TrueDamage_10, ItemPassive.ReduceDamage_5, ItemPassive.Increase_Damage_20),
        };

        // TrueDamage_10 and ReduceDamage_5 sit on both items yet give 10 and 0.05, not 20 and 0.1,
        // and only three distinct passives are listed.
        var result = Character.BuildCharacterParamsWithItem(Character.baseParams, items);

        Assert.Equal(10f, result.sDamage);
        Assert.Equal(0.05f, result.damageReducePercent);
        Assert.Equal(0.2f, result.damageIncreasePercent);
        Assert.Equal(3, result.itemPassive.Count);
    }

    [Fact]
    public void StatLevelsSkinsRankAndTheAllStatBonusAddUp()
    {
        var items = new List<ItemInfo> { Item(new BonusParams { bonusHpPoint = 100, bonusSpeedPoint = 20 }) };
        var skins = new List<BonusParams> { new BonusParams { bonusAdPoint = 5 }, new BonusParams { bonusAdPoint = 10, bonusHpPoint = 50 } };

        // Hp level 5 grows both the base 250 and the item's 100 by 1.1, giving 385. Speed grows
        // only the base 350 before the item's 20 is added. Gold level leaves ad, hp and speed at
        // 69, 350 and 370.
        var hp = Character.BuildCharacterParamsWithItem(Character.baseParams, items, Levels(PlayerStat.hp, 5));
        var speed = Character.BuildCharacterParamsWithItem(Character.baseParams, items, Levels(PlayerStat.speed, 5));
        var gold = Character.BuildCharacterParamsWithItem(Character.baseParams, items, Levels(PlayerStat.gold, 5));
        // The skins add up to 69 + 5 + 10 = 84 ad and 250 + 50 = 300 hp, and Gold3 gives armor 20
        // × 1.13.
        var skinned = Character.BuildCharacterParamsWithItem(Character.baseParams, null, null, Rank.Gold3, skins);
        // A fraction of 0.1 grows ad, hp and speed by 1.1 to 75.9, 275 and 385, while -0.5 leaves
        // ad at 69.
        var bonus = Character.BuildCharacterParamsWithItem(Character.baseParams, null, null, Rank.Unranked, null, 0.1f);
        var negative = Character.BuildCharacterParamsWithItem(Character.baseParams, null, null, Rank.Unranked, null, -0.5f);

        Assert.Equal(100f * 1.1f + 250f * 1.1f, hp.hp, 3);
        Assert.Equal(350f * 1.1f + 20f, speed.speed, 3);
        Assert.Equal(new[] { 69f, 350f, 370f }, new[] { gold.ad, gold.hp, gold.speed });
        Assert.Equal(84f, skinned.ad);
        Assert.Equal(300f, skinned.hp);
        Assert.Equal(20f * 1.13f, skinned.adArmor, 3);
        Assert.Equal(new[] { 75.9f, 275f, 385f }, new[] { bonus.ad, bonus.hp, bonus.speed }, new ToleranceComparer());
        Assert.Equal(69f, negative.ad);
    }

    [Fact]
    public void TheComputerGrowsWithItsLevelItsTiersAndItsRankPoints()
    {
        var level5 = Character.BuildAiCharacterParamsWithItem(Character.aiBaseParams, null, 5, 0);
        var level16 = Character.BuildAiCharacterParamsWithItem(Character.aiBaseParams, null, 16, 0);
        var level21 = Character.BuildAiCharacterParamsWithItem(Character.aiBaseParams, null, 21, 0);
        var series = Character.BuildAiCharacterParamsWithItem(Character.aiBaseParams, null, 5, 100);
        var passive = Character.BuildAiCharacterParamsWithItem(Character.aiBaseParams,
            new List<ItemInfo> { Item(new BonusParams(), ItemPassive.ReduceDamage_5) }, 0, 100);

        Assert.Equal(new[] { 75f, 430f, 18f, 362.5f, 0.075f, 0f }, new[] { level5.ad, level5.hp, level5.adArmor, level5.speed, level5.critRate, level5.damageReducePercent }, new ToleranceComparer());
        // Level 16 hp is 180 + 800 + 160 = 1140 and level 21 hp is 180 + 1050 + 630 = 1860, with
        // damage reduction at 0.08 and 0.21.
        Assert.Equal(0.08f, level16.damageReducePercent, 5);
        Assert.Equal(180f + 800f + 160f, level16.hp, 3);
        Assert.Equal(0.21f, level21.damageReducePercent, 5);
        Assert.Equal(180f + 1050f + 630f, level21.hp, 3);
        // At level 5, 100 points add 10 armor and 100 hp: 28 and 530 against level5's 18 and 430.
        Assert.Equal(new[] { 28f, 530f }, new[] { series.adArmor, series.hp });
        // At level 0 with 100 points, armor and hp stay at 15 and 180 while the ReduceDamage_5
        // passive still gives 0.05.
        Assert.Equal(new[] { 0.05f, 15f, 180f }, new[] { passive.damageReducePercent, passive.adArmor, passive.hp });
    }

    class ToleranceComparer : IEqualityComparer<float>
    {
        public bool Equals(float a, float b)
        {
            return System.Math.Abs(a - b) < 0.001f;
        }

        public int GetHashCode(float value)
        {
            // Closeness within a thousandth is not transitive, so only a constant hash keeps every
            // pair this Equals accepts in one bucket.
            return 0;
        }
    }
}
