/*
 * Shows the AI opponent's stats, built with AI scaling from the player's AI rank level and points,
 * and adds a passive damage-reduction line.
 */
using UnityEngine;
using UnityEngine.UI;


public class EnemyCharacterInfoViewTable : CharacterInfoViewTable
{
    [SerializeField]
    private PreAIMatchControl preAiMatchControler;

    [SerializeField]
    private Text damageReduceText;

    public override CharacterParams GetFinalParams()
    {
        // Both level and points come from the PlayerModel, so Awake must have created it before
        // this view refreshes.
        CharacterParams p = Character.BuildAiCharacterParamsWithItem(Character.aiBaseParams, inventory.HoldItems, PlayerModel.instance.Data.aiRankLevel, PlayerModel.instance.Data.aiRankPoint);

        return p;
    }

    private void Awake()
    {
        PlayerModel.Create();
    }

    public override void RefreshView()
    {
        base.RefreshView();

        // The params are built again here after the base refresh, because the base method does not
        // pass its params to subclasses.
        CharacterParams p = GetFinalParams();

        if(damageReduceText != null)
        {
            // A damageReducePercent of 0.15 shows as "+15%".
            damageReduceText.text = string.Format("PASSIVE : Damage Reduce <size=12>+{0}%</size>", Mathf.RoundToInt(p.damageReducePercent * 100f));
        }
    }
}
