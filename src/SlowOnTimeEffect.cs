/*
 * Timed slow: Start adds slowRatio to CharacterMove.SlowSpeedPercent and shows the SlowEffectView,
 * and both are reversed when OnTimeEffect destroys the component after effectTime. Either part is
 * skipped if its component is missing, and slowRatio must not change between applying and
 * removing, or the subtraction won't match.
 */
using UnityEngine;

public class SlowOnTimeEffect : OnTimeEffect
{
    public float slowRatio;

    private CharacterMove move;

    private SlowEffectView slowEffectView;
    private void Awake()
    {
        move = GetComponent<CharacterMove>();
        slowEffectView = GetComponent<SlowEffectView>();
    }
    protected override void ActiveEffect()
    {
        if (move != null)
        {
           move.SlowSpeedPercent.Value += slowRatio;
        }

        if(slowEffectView != null){
            slowEffectView.Show();
        }
    }

    protected override void UnActiveEffect()
    {
         if (move != null)
        {
            move.SlowSpeedPercent.Value -= slowRatio;
        }

        if(slowEffectView != null){
            slowEffectView.Hide();
        }
    }
}
