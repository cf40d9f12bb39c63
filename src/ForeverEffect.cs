using UnityEngine;

/// <summary>
/// Applies its effect on Start and removes it when the component is destroyed, lasting as long as
/// the component.
/// </summary>
public abstract class ForeverEffect : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        ActiveEffect();
    }

    private void OnDestroy()
    {
        UnActiveEffect();
    }
    protected abstract void ActiveEffect();
    protected abstract void UnActiveEffect();

}
