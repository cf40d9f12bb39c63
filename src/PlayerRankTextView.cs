/*
 * Shows the name of the player's AI rank, taken from the ranks config one frame after each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PlayerRankTextView : MonoBehaviour
{
    [SerializeField]
    private RanksConfig rankConfigs;

    private void Awake()
    {
        PlayerModel.Create();
    }

    private void OnEnable()
    {
        StartCoroutine(DoUpdateRankText());
    }

    private IEnumerator DoUpdateRankText()
    {
        yield return null;
        UpdateRankText();
    }

    private void UpdateRankText()
    {
        // The level is clamped to 0..27 before the cast, so a negative level looks up rank 0.
        Rank rank = (Rank)Mathf.Clamp(PlayerModel.instance.Data.aiRankLevel, 0, 27);

        RankData data = rankConfigs.rankDataList.Find(x => x.rank == rank);

        if(data!= null)
        {
            GetComponent<Text>().text = data.rankName;
        }
        else
        {
            // With no matching config entry the text falls back to "Unranked".
            GetComponent<Text>().text = "Unranked";
        }
        
    }
}
