/*
 * Checks the damage a skill shot deals in the main_game scene between the Player and Enemy
 * characters. Each test gives both sides stat blocks through Hit, which pins the attacker's hp at
 * 500, spawns a pooled shot on the target, runs one frame and returns the hp the target lost.
 * Expected values are written as the formula they follow, so the numbers trace the damage rules
 * directly. The cases cover armour, penetration, reduction, true damage, crits, life steal,
 * reflect, slows and speed bonuses, and targets other than the enemy character.
 */
using System.Collections.Generic;
using Lean.Pool;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestGame;

public class DamageTests
{
    Character attacker;
    Character victim;

    public DamageTests()
    {
        Start();
        SceneManager.LoadScene("main_game");
        Engine.Run(0.1f);
        attacker = Get<Character>("Player");
        victim = Get<Character>("Enemy");
    }

    static CharacterParams Base(params ItemPassive[] passives)
    {
        // Starts from the character defaults; hp 1000 keeps every hit here below lethal, so the hp
        // difference is the full damage.
        var p = Character.baseParams;
        p.hp = 1000f;
        p.itemPassive = new List<ItemPassive>(passives);
        return p;
    }

    static Health HealthOf(Component c)
    {
        return c.GetComponent<Health>();
    }

    /// <summary>
    /// One shot of the attacker lands on the target; gives the target's loss of hp.
    /// </summary>
    float Hit(CharacterParams a, CharacterParams v, GameObject target = null, CharacterIndentify.CharacterMask mask = CharacterIndentify.CharacterMask.Player1)
    {
        attacker.SetParams(a);
        victim.SetParams(v);
        // Pinned at 500 so healing and reflected damage can be read straight off the attacker's hp
        // after the hit.
        HealthOf(attacker).HpValue.Value = 500f;
        target = target ?? victim.gameObject;
        float before = target.GetComponent<Health>().HpValue.Value;
        var shot = LeanPool.Spawn(GameAssets.SkillShotPrefab);
        // Player1 by default so the shot counts against the enemy side; AShotIgnoresItsOwnSide
        // passes Undefined and expects no loss.
        shot.GetComponent<CharacterIndentify>().mask = mask;
        shot.GetComponent<Damage>().owner = attacker;
        shot.transform.position = target.transform.position;
        // One frame lets the collision resolve before hp is read again.
        Engine.Frame();
        return before - target.GetComponent<Health>().HpValue.Value;
    }

    [Fact]
    public void ArmourPenetrationReductionAndTrueDamageShapeAPlainHit()
    {
        var a = Base();
        var v = Base();
        // Default stats deal 69 scaled by 100/(100+armour); 100/120 matches an armour of 20,
        // giving 57.5, the base hit used throughout.
        Assert.Equal(69f * 100f / 120f, Hit(a, v), 3);

        a.ad = 100f;
        a.adPenPercent = 0.5f;
        a.adPen = 10f;
        v.adArmor = 100f;
        // Penetration halves 100 armour to 50 and the flat 10 leaves 40, so the factor is 100/140.
        Assert.Equal(100f * 100f / 140f, Hit(a, v), 3);

        v.damageReducePercent = 0.5f;
        a.sDamage = 10f;
        // Reduction halves the armoured damage, and the 10 true damage is added afterwards without
        // being halved.
        Assert.Equal(100f * 100f / 140f * 0.5f + 10f, Hit(a, v), 3);

        var none = Base();
        none.ad = 0f;
        // With zero attack damage a hit still removes exactly 1 hp.
        Assert.Equal(1f, Hit(none, Base()));
    }

    [Fact]
    public void CritsAddTheirBonusOnlyOnCritsLessTheVictimsReductionAndIncreaseDamageRaisesEveryHit()
    {
        var a = Base();
        a.critDamageBonus = 0.5f;
        // With no crit rate the crit bonus does nothing and the plain 57.5 lands.
        Assert.Equal(57.5f, Hit(a, Base()), 3);

        a.critRate = 1f;
        var v = Base();
        v.critDamageReducePercent = 0.2f;
        // At crit rate 1 every shot crits: base multiplier 2 plus the 0.5 bonus gives 2.5, and the
        // victim's 20% crit reduction leaves 0.8 of that.
        Assert.Equal(57.5f * 2.5f * 0.8f, Hit(a, v), 3);

        var increase = Base(ItemPassive.Increase_Damage_20);
        increase.damageIncreasePercent = 0.2f;
        // Both the passive and the percent are set, and every hit grows by 20%.
        Assert.Equal(57.5f * 1.2f, Hit(increase, Base()), 3);
    }

    [Fact]
    public void LifeStealHealsTheAttackerAndReflectHurtsIt()
    {
        var a = Base();
        a.lifeSteal = 0.2f;
        Hit(a, Base());
        // 20% of 57.5 heals 11.5, leaving 511.5.
        Assert.Equal(500f + 57.5f * 0.2f, HealthOf(attacker).HpValue.Value, 3);

        a.lifeSteal = 0.001f;
        Hit(a, Base());
        // 0.001 of 57.5 is under 0.06, yet the attacker ends at 501, so a hit with life steal
        // heals at least one point.
        Assert.Equal(501f, HealthOf(attacker).HpValue.Value, 3);

        Hit(Base(), Base(ItemPassive.Reflect_Damage_10));
        // Reflect costs the attacker 6, against 10% of the 57.5 hit being 5.75.
        Assert.Equal(500f - 6f, HealthOf(attacker).HpValue.Value, 3);
    }

    [Fact]
    public void HitsSlowTheVictimAndSpeedUpTheAttackerForTwoSeconds()
    {
        Hit(Base(ItemPassive.Slow_Enemy_Hit_40, ItemPassive.Speed_B_20, ItemPassive.Speed_B_60), Base());
        Engine.Frame();
        Assert.Equal(0.4f, victim.GetComponent<CharacterMove>().SlowSpeedPercent.Value, 3);
        Assert.True(Shown("Enemy/Slowed"));
        // Speed_B_20 and Speed_B_60 together add 80 points.
        Assert.Equal(80f, attacker.GetComponent<CharacterMove>().AddMoveSpeedPoint.Value, 3);

        // Just past two seconds both the slow and the speed bonus have worn off, along with the
        // Slowed marker.
        Engine.Run(2.1f);
        Assert.Equal(0f, victim.GetComponent<CharacterMove>().SlowSpeedPercent.Value, 3);
        Assert.False(Shown("Enemy/Slowed"));
        Assert.Equal(0f, attacker.GetComponent<CharacterMove>().AddMoveSpeedPoint.Value, 3);
    }

    [Fact]
    public void TheAutoSlowItemSlowsTheOtherSideOnceAndLastsTheMatch()
    {
        attacker.SetParams(Base(ItemPassive.AutoSlow_15));
        // Set twice so that the 0.15 result shows the slow is applied once and not stacked.
        attacker.SetParams(Base(ItemPassive.AutoSlow_15));
        Engine.Run(3f);

        Assert.Equal(0.15f, victim.GetComponent<CharacterMove>().SlowSpeedPercent.Value, 3);
        // The slow reaches only the other side, never the item's owner.
        Assert.Equal(0f, attacker.GetComponent<CharacterMove>().SlowSpeedPercent.Value);
    }

    [Fact]
    public void AnotherTargetIsScoredAtBaseArmourWithoutACritForAQuarterOfTheLifeSteal()
    {
        var crate = new GameObject("Crate");
        var health = crate.AddComponent<Health>();
        crate.AddComponent<HitCollider>();
        crate.AddComponent<SphereCollider>();
        health.MaxHpValue.Value = 1000f;
        health.HpValue.Value = 1000f;
        var a = Base();
        a.critRate = 1f;
        a.lifeSteal = 0.4f;

        // Even at crit rate 1 the crate takes the plain 57.5: base armour and no crit.
        Assert.Equal(57.5f, Hit(a, Base(), crate), 3);
        // Life steal from such a target is a quarter: 57.5 × 0.4 / 4 = 5.75.
        Assert.Equal(500f + 57.5f * 0.4f / 4f, HealthOf(attacker).HpValue.Value, 3);
    }

    [Fact]
    public void AShotIgnoresItsOwnSide()
    {
        Assert.Equal(0f, Hit(Base(), Base(), null, CharacterIndentify.CharacterMask.Undefined));
    }
}
