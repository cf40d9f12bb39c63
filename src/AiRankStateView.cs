/*
 * Shows one of two indicators, rank3 or rank5, from the player's AI rank points and level. The
 * check runs one frame after each enable, through the same coroutine pattern as the other rank
 * views.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AiRankStateView : MonoBehaviour
{
    [SerializeField]
    private GameObject rank3;

    [SerializeField]
    private GameObject rank5;
    

    private void Awake()
    {
        PlayerModel.Create();
    }

    private void OnEnable()
    {
        StartCoroutine(DoUpdateRankState());
    }

    private IEnumerator DoUpdateRankState()
    {
        yield return null;
        UpdateRankState();
    }

    private void UpdateRankState()
    {
        int aiPoint = PlayerModel.instance.Data.aiRankPoint;
        // The level is clamped to 0..27, and 27 is treated as the top level, where neither
        // indicator shows.
        int aiLevel = Mathf.Clamp(PlayerModel.instance.Data.aiRankLevel, 0, 27);

        bool rank3Active = false;
        bool rank5Active = false;

        // Both indicators need at least 100 points. Level 10 or level 26 picks rank5, level 7
        // picks rank3, and level 0 picks rank3 because zero is excluded from the multiple-of-five
        // test.
        if (aiPoint >= 100 && aiLevel < 27)
        {
            if (aiLevel == 26 || (aiLevel % 5 == 0 && aiLevel != 0))
            {
                rank5Active = true;
            }
            else
            {
                rank3Active = true;
            }
        }

        // Both objects are set every time, so an indicator left from an earlier state is switched
        // off.
        rank3.SetActive(rank3Active);
        rank5.SetActive(rank5Active);
    }
}
