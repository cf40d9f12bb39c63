/*
 * Puts floating numbers above a transform: red for damage, white on a separate holder for crits,
 * and green with a plus sign for healing. The static Instance points at whichever instance woke
 * last.
 */
using UnityEngine;

public class DamageTextDrawer : MonoBehaviour {
    [SerializeField]
    bl_HUDText hudTextHolder;
    [SerializeField]
    bl_HUDText hudTextHolderCrit;

    public static DamageTextDrawer Instance { get; protected set; }

    void Awake() {
        Instance = this;
    }

    public void DrawHitText(Transform owner, float damage) {
        // Mathf.RoundToInt rounds halves to even, so 12.5 damage shows as "- 12" and 13.5 as "-
        // 14".
        hudTextHolder.NewText("- "+ Mathf.RoundToInt(damage).ToString(), owner, Color.red, 69, 20, -1, 2.2f, bl_Guidance.Up);
    }

    public void DrawHitTextCrit(Transform owner, float damage) {
        hudTextHolderCrit.NewText("- " + Mathf.RoundToInt(damage).ToString(), owner, Color.white, 96, 20, -1, 2.2f, bl_Guidance.Up);
    }

    public void BonusHealth(Transform owner, float bonus) {
        hudTextHolder.NewText("+ " + Mathf.RoundToInt(bonus).ToString(), owner, Color.green, 69, 20, -1, 2.2f, bl_Guidance.Up);
    }
}
