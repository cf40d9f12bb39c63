/*
 * Subtracts damage from this object's Health hp, doing nothing if Health is missing or already
 * dead.
 */
using UnityEngine;

public class HitCollider : MonoBehaviour
{
    Health health;
    private void Awake()
    {
        health = GetComponent<Health>();
    }

    public void DoDamage(float value)
    {
        if (health != null && !health.IsDead())
        {
            health.HpValue.Value -= value;
        }
    }
}
