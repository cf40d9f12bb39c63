/*
 * Base for views of a StatUpgrade on the same object. It draws the current level once at start,
 * then redraws through the subclass's OnLevelChanged on every level change.
 */
using UnityEngine;
using UnityEngine.UI;

using UniRx;

public abstract class StatItemView : MonoBehaviour {
    [SerializeField]
    protected Image levelImage;
    [SerializeField]
    protected Text descriptionText;
    [SerializeField]
    protected Text costText;

    protected StatUpgrade statUpgrade;

    private void Awake() {
        // Fetched in Awake so the reference is set before Start reads Level.
        statUpgrade = GetComponent<StatUpgrade>();
    }

    // Use this for initialization
    void Start () {
        OnLevelChanged(statUpgrade.Level.Value);
        statUpgrade.Level.Subscribe(OnLevelChanged);
	}

    protected abstract void OnLevelChanged(int level);
}
