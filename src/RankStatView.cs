/*
 * Shows the player's AI rank sprite and a defense bonus text, set once in Start.
 */
using UnityEngine;
using UnityEngine.UI;


public class RankStatView : MonoBehaviour
{
    [SerializeField]
    private RanksConfig ranksConfig;

    [SerializeField]
    private Image aiRankImage;

    [SerializeField]
    private Text aiRankText;

    private void Awake()
    {
        PlayerModel.Create();
    }

    private void Start()
    {
        int aiLevel = PlayerModel.instance.Data.aiRankLevel;

        // Clamped to 0..27 before both the text and the rank lookup.
        aiLevel = Mathf.Clamp(aiLevel, 0, 27);
        Rank rank = (Rank)aiLevel;

        // Text
        aiRankText.text = string.Format("Defense + {0}%", aiLevel);

        // Image

        RankData data = ranksConfig.rankDataList.Find(x => x.rank == rank);

        // If no entry matches, the image keeps its current sprite.
        if(data!= null)
        {
            aiRankImage.sprite = data.rankSprite;
        }
    }
}
