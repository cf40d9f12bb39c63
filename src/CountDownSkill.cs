/*
 * Base class for skills gated by a cooldown. Active runs only once currentCountDownTime has
 * reached zero. It then resets the timer to defaultCountDownTime, starts a coroutine that counts
 * it down by frame time, and calls the subclass's SkillAction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class CountDownSkill : BaseSkill
{
    public const float maxCooldownPercent = 0.4f; //Max 40%

    public float cooldownPercent;

    public float maxCooldownTime;

    public float currentCountDownTime;

    public float defaultCountDownTime
    {
        get
        {
            // cooldownPercent is clamped to 0–0.4, so with maxCooldownTime 10 and cooldownPercent
            // 0.5 the cooldown is 10 × 0.6 = 6 s.
            return maxCooldownTime * (1 - Mathf.Clamp(cooldownPercent, 0, maxCooldownPercent));
        }
    }

    public override bool Available()
    {
        return currentCountDownTime <= 0;
    }


    public override void Active()
    {
        if (Available())
        {
            StopAllCoroutines();

            currentCountDownTime = defaultCountDownTime;

            StartCoroutine(DoCountDownDelay());
            SkillAction();
        }
    }

    IEnumerator DoCountDownDelay()
    {

        while (currentCountDownTime > 0)
        {

            currentCountDownTime = Mathf.MoveTowards(currentCountDownTime, 0, Time.deltaTime);
            yield return null;
        }
    }

    public abstract void SkillAction();

    public abstract SkillType SType { get; }
}
