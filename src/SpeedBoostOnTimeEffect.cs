/*
 * Timed speed boost: the same two additions apply in Start and reverse when OnTimeEffect destroys
 * the component after effectTime. DamageExecuter sets only speedBoostPoint, so speedBoostRatio
 * stays zero there.
 */
using UnityEngine;

public class SpeedBoostOnTimeEffect : OnTimeEffect
{
    public float speedBoostPoint;
    public float speedBoostRatio;

    private CharacterMove move;
    private void Awake()
    {
        move = GetComponent<CharacterMove>();
    }
    protected override void ActiveEffect()
    {
        if (move != null)
        {
            move.AddMoveSpeedPercent.Value += speedBoostRatio;
            move.AddMoveSpeedPoint.Value += speedBoostPoint;
        }
    }

    protected override void UnActiveEffect()
    {
         if (move != null)
        {
            move.AddMoveSpeedPercent.Value -= speedBoostRatio;
            move.AddMoveSpeedPoint.Value -= speedBoostPoint;
        }
    }
}
