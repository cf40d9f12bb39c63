/*
 * Fills a table of stat texts from the character params built from the base params and the
 * inventory's held items. Subclasses override GetFinalParams to add upgrades, rank or AI scaling,
 * and RefreshView runs on each enable and when the inventory changes.
 */
using UnityEngine;
using UnityEngine.UI;


public class CharacterInfoViewTable : MonoBehaviour
{
    [SerializeField]
    private Text adText;
    [SerializeField]
    private Text adPenText;
    [SerializeField]
    private Text adCritText;
    [SerializeField]
    private Text adLifeStealText;

    [SerializeField]
    private Text hpText;
    [SerializeField]
    private Text adArmorText;
    [SerializeField]
    private Text coolDownText;
    [SerializeField]
    private Text moveSpeedText;

    /// <summary>
    /// Must be assigned before OnEnable, because GetFinalParams reads its HoldItems.
    /// </summary>
    public CharacterInventory inventory;

    public virtual CharacterParams GetFinalParams()
    {
        // The base table applies items only, with no upgrades, Unranked rank, no bonus params and
        // no percent bonus.
        return Character.BuildCharacterParamsWithItem(Character.baseParams, inventory.HoldItems, null, Rank.Unranked, null, 0f);
    }

    public virtual void RefreshView()
    {
        CharacterParams p = GetFinalParams();

        adText.text = p.ad.ToString();
        // Shows flat penetration and percent penetration; a percent of 0.35 becomes "35%", and
        // values outside 0..1 are clamped first.
        adPenText.text = p.adPen.ToString() + "|" + Mathf.RoundToInt(Mathf.Clamp(p.adPenPercent, 0f, 1f) * 100f) + "%";
        adCritText.text = Mathf.RoundToInt(Mathf.Clamp(p.critRate, 0f, 1f) * 100f).ToString() + "%";
        // Life steal is clamped to 0..10 rather than 0..1, so it can show up to "1000%".
        adLifeStealText.text = Mathf.RoundToInt(Mathf.Clamp(p.lifeSteal, 0f, 10f) * 100f).ToString() + "%";

        hpText.text = p.hp.ToString();

        adArmorText.text = p.adArmor.ToString();
        // Cooldown is shown unclamped and unrounded, so 0.2 becomes "20%".
        coolDownText.text = (p.cooldown * 100f).ToString() + "%";
        moveSpeedText.text = p.speed.ToString();
    }

    private void OnEnable()
    {
        RefreshView();
    }

    
}
