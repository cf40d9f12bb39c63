/*
 * Adds slowRatio to CharacterMove.SlowSpeedPercent in Start and subtracts it on destroy, so the
 * slow lasts as long as the component does; without a CharacterMove it does nothing.
 */
using UnityEngine;

public class SlowForeverEffect : ForeverEffect
{
    public float slowRatio;

    private CharacterMove move;
    private void Awake()
    {
        move = GetComponent<CharacterMove>();
    }
    protected override void ActiveEffect()
    {
        if (move != null)
        {
           move.SlowSpeedPercent.Value += slowRatio;
        }
    }

    protected override void UnActiveEffect()
    {
         if (move != null)
        {
            move.SlowSpeedPercent.Value -= slowRatio;
        }
    }
}
