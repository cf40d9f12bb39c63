/*
 * Checks CharacterMove, the skills' cooldown and Health on bare objects, with engine frames run by
 * hand and positions, speeds and flags read back. Mover places a character at a given x and can
 * turn it 180 degrees about Y, which shows that left and right are taken relative to the facing.
 * The constructor's reset gives each test a fresh engine and a fixed random seed.
 */
using UnityEngine;
using Xunit;

public class MovementTests
{
    public MovementTests()
    {
        TestGame.Reset();
    }

    /// <summary>
    /// Facing back is a 180 degree yaw, which swaps the world direction that left and right mean; a
    /// frame runs before the component is returned.
    /// </summary>
    static CharacterMove Mover(float x, bool facingBack = false)
    {
        var go = new GameObject("Mover");
        go.transform.position = new Vector3(x, 0f, 0f);
        go.transform.rotation = Quaternion.Euler(0f, facingBack ? 180f : 0f, 0f);
        var move = go.AddComponent<CharacterMove>();
        Engine.Frame();
        return move;
    }

    [Fact]
    public void MovesStopAtTheBoundsOnTheFacingSide()
    {
        // At ±6.9 a move toward the nearer bound is refused and the opposite move is allowed,
        // whichever way the character faces.
        Assert.False(Mover(6.9f).IsCanMove(CharacterMove.MoveDirection.right));
        Assert.True(Mover(6.9f).IsCanMove(CharacterMove.MoveDirection.left));
        Assert.False(Mover(-6.9f).IsCanMove(CharacterMove.MoveDirection.left));
        Assert.False(Mover(6.9f, true).IsCanMove(CharacterMove.MoveDirection.left));
        Assert.False(Mover(-6.9f, true).IsCanMove(CharacterMove.MoveDirection.right));

        // Facing back, MoveLeft walks toward +x. The expected 6.8 + 4.2/30 is one step past 6.9,
        // so the later frames of the five add nothing once x is beyond the bound.
        var move = Mover(6.8f, true);
        for (int i = 0; i < 5; i++)
        {
            move.MoveLeft();
            Engine.Frame();
        }
        Assert.Equal(6.8f + 4.2f / 30f, move.transform.position.x, 3);
    }

    [Fact]
    public void FlashGoesThreeUnitsTheLastWayAndStaysInTheArena()
    {
        // Facing back at 0, the first flash lands on +3. After MoveRight the last way is -x, so
        // two flashes go 3 → 0 → -3.
        var move = Mover(0f, true);
        move.FlashMove();
        Assert.Equal(3f, move.transform.position.x, 3);
        move.MoveRight();
        move.FlashMove();
        move.FlashMove();
        Assert.Equal(-3f, move.transform.position.x, 3);
        // From -5 a 3 unit flash would reach -8, so it is clamped to -6.9.
        move.transform.position = new Vector3(-5f, 0f, 0f);
        move.FlashMove();
        Assert.Equal(-6.9f, move.transform.position.x, 3);
    }

    [Fact]
    public void BoostsAddAndSlowsAreCappedAtSixtyPercent()
    {
        var move = Mover(0f);
        move.AddMoveSpeedPercent.Value = 0.1f;
        move.SlowSpeedPercent.Value = 0.3f;
        // Boost and slow multiply: 4.2 × 1.1 × 0.7 = 3.234.
        Assert.Equal(3.234f, move.Speed, 3);

        move.AddMoveSpeedPercent.Value = 0f;
        // A 0.9 slow counts as 0.6, which leaves 40% of 4.2. SlowReducePercent at 0.5 then raises
        // that to 60%.
        move.SlowSpeedPercent.Value = 0.9f;
        Assert.Equal(4.2f * 0.4f, move.Speed, 3);
        move.SlowReducePercent.Value = 0.5f;
        Assert.Equal(4.2f * 0.6f, move.Speed, 3);
    }

    [Fact]
    public void CooldownReductionIsCappedAtFortyPercentAndAWaitingSkillCannotFire()
    {
        var flash = new GameObject("Caster").AddComponent<FlashSkill>();
        flash.maxCooldownTime = 10f;
        flash.cooldownPercent = 0.9f;
        // A 0.9 reduction is capped to 0.4, so 10 × 0.6 = 6. A negative one gives the full 10.
        Assert.Equal(6f, flash.defaultCountDownTime, 3);
        flash.cooldownPercent = -1f;
        Assert.Equal(10f, flash.defaultCountDownTime, 3);

        flash.cooldownPercent = 0.5f;
        flash.currentCountDownTime = 6f;
        // A skill with time still left is not available, and Active leaves its countdown
        // untouched.
        Assert.False(flash.Available());
        flash.Active();
        Assert.Equal(6f, flash.currentCountDownTime);
    }

    [Fact]
    public void HealthClampsToItsMaximumAndDeathStays()
    {
        var go = new GameObject("Body");
        var health = go.AddComponent<Health>();
        var hit = go.AddComponent<HitCollider>();
        Engine.Frame();
        health.MaxHpValue.Value = 100f;
        // Writing above MaxHpValue stores the maximum.
        health.HpValue.Value = 150f;
        Assert.Equal(100f, health.HpValue.Value);

        hit.DoDamage(100f);
        // IsDie latches, so refilling HP to 50 does not clear it, while IsDead reports false at
        // that HP. Damage at 0 HP keeps HP at 0.
        Assert.True(health.IsDie.Value);
        health.HpValue.Value = 50f;
        Assert.True(health.IsDie.Value);
        Assert.False(health.IsDead());
        health.HpValue.Value = 0f;
        hit.DoDamage(20f);
        Assert.Equal(0f, health.HpValue.Value);
    }
}
