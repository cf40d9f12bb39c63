/*
 * Base for temporary effects: Start applies the effect and schedules this component's destruction
 * after effectTime seconds, and OnDestroy reverses it.
 */
using UnityEngine;

public abstract class OnTimeEffect : MonoBehaviour
{
    public float effectTime = 1;
    // Start is called before the first frame update
    void Start()
    {
        ActiveEffect();
        Destroy(this, effectTime);
    }

    private void OnDestroy()
    {
        UnActiveEffect();
    }

    /// <summary>
    /// Removes and then reapplies the effect with the current field values; the removal time
    /// scheduled in Start stays the same.
    /// </summary>
    public void Reactive()
    {
        UnActiveEffect();
        ActiveEffect();
    }

    protected abstract void ActiveEffect();
    protected abstract void UnActiveEffect();

}
