/*
 * Raises CharacterMove's AddMoveSpeedPercent by speedBoostRatio and AddMoveSpeedPoint by
 * speedBoostPoint from Start until the component is destroyed, then takes the same amounts off.
 * Both fields must stay unchanged in between for removal to cancel the boost exactly.
 */
using UnityEngine;

public class SpeedBoostForeverEffect : ForeverEffect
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
