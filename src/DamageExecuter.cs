/*
 * Deals one hit when this object's trigger meets a collider carrying a HitCollider, using the
 * Character stored in the sibling Damage component as attacker. A victim with both
 * CharacterIndentify and Character gets the full rules from both sides' FinalParams: crit roll,
 * armour, reductions, life steal, damage text, reflect and item passives, and nothing happens if
 * the two masks match. Any other HitCollider gets a reduced calculation against the static
 * Character.baseParams. Executed closes the gate after the first hit and OnEnable reopens it, so
 * Damage.owner must be set before the trigger fires.
 */
using Lean.Pool;
using UnityEngine;

[RequireComponent(typeof(Damage))]
public class DamageExecuter : MonoBehaviour
{
    /// <summary>
    /// True once a hit has been applied; OnTriggerEnter ignores every later contact until OnEnable
    /// clears it.
    /// </summary>
    public bool Executed { get; protected set; }

    [SerializeField]
    private AudioClip hitSound;
    [SerializeField]
    private ParticleSystem hitEffect;
    void OnEnable()
    {
        // Clearing on enable lets the same instance deal a new hit each time it is activated.
        Executed = false;
    }

    /// <summary>
    /// Takes the hit particle object from LeanPool and places it one unit above the given point.
    /// </summary>
    public void CollistionEffect(Vector3 position)
    {
        var effect = LeanPool.Spawn(hitEffect.gameObject);
        effect.transform.position = position + Vector3.up;
    }

    void OnTriggerEnter(Collider victim)
    {
        if (Executed)
            return;
        // Contacts without a HitCollider are skipped and Executed is left unchanged.
        HitCollider hitCollider = victim.GetComponent<HitCollider>();
        if (hitCollider != null)
        {
            var victimIndentify = victim.GetComponent<CharacterIndentify>();
            var myIndentify = GetComponent<CharacterIndentify>();
            if (victimIndentify != null && victim.GetComponent<Character>() != null)
            {
                // An attacker without CharacterIndentify may hit anything; otherwise the masks
                // must differ. A same-mask contact deals nothing and leaves Executed false, so a
                // later contact can still land.
                if (myIndentify == null || myIndentify.mask != victimIndentify.mask)
                {
                    var myDamage = GetComponent<Damage>();
                    var myState = myDamage.owner.FinalParams;
                    var enemyState = victim.GetComponent<Character>().FinalParams;
                    // The roll is a uniform value in 0..1 compared against critRate, so 0.25 crits
                    // on about a quarter of hits and 0 never crits. A crit with critDamageBonus
                    // 0.5 multiplies by 2.5.
                    var crit = Random.Range(0f, 1f) < myState.critRate;
                    var critBonus = crit ? 2f + myState.critDamageBonus : 1f;
                    // Armour factor is 100 / (100 + armour*(1-penPercent) - pen), kept between 0.1
                    // and 1000. For example ad 50, armour 50, no pen and no crit gives 50*100/150
                    // = 33.3; a crit doubles that plus critDamageBonus, and damageIncreasePercent
                    // multiplies every hit.
                    var damage = myState.ad * (100 / Mathf.Clamp(100 + enemyState.adArmor * (1 - myState.adPenPercent) - myState.adPen, 0.1f, 1000f)) * critBonus * (1 - enemyState.damageReducePercent) * (1 + myState.damageIncreasePercent);
                    if (crit)
                    {
                        // Crit reduction applies to crits only: 100 crit damage against
                        // critDamageReducePercent 0.3 becomes 70.
                        damage *= (1 - enemyState.critDamageReducePercent);
                    }
                    // sDamage is added flat after every multiplier, so armour and crits don't
                    // scale it. A total of zero or below becomes 1, so this path never deals less
                    // than 1.
                    float ultimateDamage = damage + myState.sDamage;
                    if (ultimateDamage <= 0)
                    {
                        ultimateDamage = 1;
                    }
                    if (myDamage.owner.FinalParams.lifeSteal > 0)
                    {
                        // Heal is damage times lifeSteal, clamped to 1..9999 and added straight to
                        // the owner's HpValue: 80 damage at 0.1 heals 8, while 5 damage heals 1.
                        float life = Mathf.Clamp(ultimateDamage * myDamage.owner.FinalParams.lifeSteal, 1, 9999);
                        myDamage.owner.GetComponent<Health>().HpValue.Value += life;
                        DamageTextDrawer.Instance.BonusHealth(myDamage.owner.transform, life);

                    }
                    hitCollider.DoDamage(ultimateDamage);

                    // The text style follows the same crit roll that scaled the damage.
                    if (crit)
                    {
                        DamageTextDrawer.Instance.DrawHitTextCrit(victim.transform, ultimateDamage);
                    }
                    else
                    {
                        DamageTextDrawer.Instance.DrawHitText(victim.transform, ultimateDamage);
                    }

                    if (enemyState.itemPassive != null && enemyState.itemPassive.Contains(ItemPassive.Reflect_Damage_10))
                    {
                        // Reflects 10% of the dealt damage, rounded, back to the attacker.
                        int reflectHp = Mathf.RoundToInt(ultimateDamage * 0.1f);
                        // The attacker loses the reflected amount, but text shows only when it is
                        // positive: 4 damage reflects 0 with no text, while 37 damage reflects 4.
                        myDamage.owner.GetComponent<Health>().HpValue.Value -= reflectHp;
                        if (reflectHp > 0)
                        {
                            DamageTextDrawer.Instance.DrawHitText(myDamage.owner.transform, reflectHp);
                        }
                    }

                    if (myState.itemPassive != null)
                    {
                        Debug.Log("Do slow effect");
                        // Slow_Enemy_Hit_40 slows the victim by 0.4 for 2 seconds. A new
                        // SlowOnTimeEffect gets its fields before its Start applies them; an
                        // existing one is updated and reapplied through Reactive instead of adding
                        // a second component.
                        var slow40 = myState.itemPassive.Contains(ItemPassive.Slow_Enemy_Hit_40);
                        if (slow40)
                        {
                            var effect = victim.GetComponent<SlowOnTimeEffect>();
                            if (effect == null)
                            {
                                effect = victim.gameObject.AddComponent<SlowOnTimeEffect>();
                                effect.slowRatio = 0.4f;
                                effect.effectTime = 2;
                            }
                            else
                            {

                                effect.slowRatio = 0.4f;
                                effect.effectTime = 2;
                                effect.Reactive();
                            }
                        }
                    }

                    if (myState.itemPassive != null)
                    {
                        Debug.Log("Do boost effect");
                        // Boosts from the three items add up, so Speed_B_20 plus Speed_B_60 gives
                        // the attacker 80 points for 2 seconds, with the same add-or-reactivate
                        // handling as the slow.
                        int boost = 0;
                        var boost20 = myState.itemPassive.Contains(ItemPassive.Speed_B_20);
                        var boost40 = myState.itemPassive.Contains(ItemPassive.Speed_B_40);
                        var boost60 = myState.itemPassive.Contains(ItemPassive.Speed_B_60);
                        if (boost20)
                        {
                            boost += 20;
                        }
                        if (boost40)
                        {
                            boost += 40;
                        }
                        if (boost60)
                        {
                            boost += 60;
                        }
                        if (boost > 0)
                        {
                            var effect = myDamage.owner.GetComponent<SpeedBoostOnTimeEffect>();
                            if (effect == null)
                            {
                                effect = myDamage.owner.gameObject.AddComponent<SpeedBoostOnTimeEffect>();
                                effect.speedBoostPoint = boost;
                                effect.effectTime = 2;
                            }
                            else
                            {
                                effect.speedBoostPoint = boost;
                                effect.effectTime = 2;
                                effect.Reactive();
                            }
                        }
                    }

                    // The hit effect, the gate and the sound run only once a hit has been applied;
                    // the sound plays at the main camera's position.
                    CollistionEffect(victim.transform.position);
                    Executed = true;
                    AudioSource.PlayClipAtPoint(hitSound, Camera.main.transform.position);
                }
            }
            else
            {
                // This branch runs when the victim lacks CharacterIndentify or Character, whatever
                // the masks. It defends with the static Character.baseParams and has no crit,
                // damage reductions, minimum-1 clamp, reflect or slow, but speed boosts still
                // apply.
                var myDamage = GetComponent<Damage>();
                var myState = myDamage.owner.FinalParams;
                var enemyState = Character.baseParams;
                var damage = myState.ad * (100 / Mathf.Clamp(100 + enemyState.adArmor * (1 - myState.adPenPercent) - myState.adPen, 0.1f, 1000f)) * 1;
                float ultimateDamage = damage + myState.sDamage;

                if (myDamage.owner.FinalParams.lifeSteal > 0)
                {
                    // Life steal on this path is a quarter: 80 damage at 0.1 heals 2, and anything
                    // below 1 is raised to 1.
                    float life = Mathf.Clamp(ultimateDamage * myDamage.owner.FinalParams.lifeSteal / 4f, 1, 9999);
                    myDamage.owner.GetComponent<Health>().HpValue.Value += life;
                    DamageTextDrawer.Instance.BonusHealth(myDamage.owner.transform, life);
                }
                hitCollider.DoDamage(ultimateDamage);

                if (myState.itemPassive != null)
                {
                    Debug.Log("Do boost effect");
                    int boost = 0;
                    var boost20 = myState.itemPassive.Contains(ItemPassive.Speed_B_20);
                    var boost40 = myState.itemPassive.Contains(ItemPassive.Speed_B_40);
                    var boost60 = myState.itemPassive.Contains(ItemPassive.Speed_B_60);
                    if (boost20)
                    {
                        boost += 20;
                    }
                    if (boost40)
                    {
                        boost += 40;
                    }
                    if (boost60)
                    {
                        boost += 60;
                    }
                    if (boost > 0)
                    {
                        var effect = myDamage.owner.GetComponent<SpeedBoostOnTimeEffect>();
                        if (effect == null)
                        {
                            effect = myDamage.owner.gameObject.AddComponent<SpeedBoostOnTimeEffect>();
                            effect.speedBoostPoint = boost;
                            effect.effectTime = 2;
                        }
                        else
                        {
                            effect.speedBoostPoint = boost;
                            effect.effectTime = 2;
                            effect.Reactive();
                        }
                    }
                }

                CollistionEffect(victim.transform.position);
                Executed = true;
                AudioSource.PlayClipAtPoint(hitSound, Camera.main.transform.position);
            }

        }
    }
}
