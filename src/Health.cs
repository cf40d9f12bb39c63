/*
 * Holds a unit's HP and max HP as reactive values. It raises IsDie when HP drops to zero or below
 * and clamps HP that reaches or passes the max.
 */
using UniRx;
using UnityEngine;

public class Health : MonoBehaviour
{
    private Health health;
    [SerializeField] float initHp = 10;
    [SerializeField] float initMaxHp = 10;

    public IReactiveProperty<float> HpValue { get; protected set; }
    public IReactiveProperty<float> MaxHpValue { get; protected set; }

    /// <summary>
    /// The properties are built in Awake so that other components can subscribe to them in their
    /// Start.
    /// </summary>
    void Awake()
    {
        HpValue = new ReactiveProperty<float>(initHp);
        MaxHpValue = new ReactiveProperty<float>(initMaxHp);
        IsDie = new ReactiveProperty<bool>(false);
    }

    public IReactiveProperty<bool> IsDie { get; protected set; }

    void Start()
    {
        // UniRx's ReactiveProperty pushes its current value on Subscribe, so the starting HP is
        // checked at once.
        HpValue.Subscribe(HandleHpChanged);
    }

    void HandleHpChanged(float hp)
    {
        if (hp <= 0)
        {
            IsDie.Value = true;
        }
        else if (hp >= MaxHpValue.Value)
        {
            // Setting HP to the max inside its own handler fires the handler once more, and at
            // exactly the max the value is unchanged, so no further call follows.
            HpValue.Value = MaxHpValue.Value;
        }
    }

    public bool IsDead()
    {
        return HpValue.Value <= 0;
    }
}
