/*
 * Shows the sprite for the player's AI rank, taken from the ranks config one frame after each
 * enable.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;


public class PlayerRankImageView : MonoBehaviour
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
        // The level is clamped to 0..27 before the cast, so a stored 30 uses the entry for rank
        // 27.
        Rank rank = (Rank)Mathf.Clamp(PlayerModel.instance.Data.aiRankLevel, 0, 27);

        RankData data = rankConfigs.rankDataList.Find(x => x.rank == rank);

        if(data!= null)
        {
            GetComponent<Image>().sprite = data.rankSprite;
        }
        else
        {
            // With no matching entry, the first config entry's sprite is used; Enumerable.First
            // throws if the list is empty.
            GetComponent<Image>().sprite = rankConfigs.rankDataList.First().rankSprite;
        }
    }
}
