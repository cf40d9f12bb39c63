/*
 * Shows the end-of-match screen: EndGame hides the in-game UI and sets the win or defeat visuals
 * and the reward texts, then a coroutine plays the matching sound and shows the popup. Sharing a
 * screenshot from that screen adds a one-time RP bonus to the player's data and to the shown
 * total.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameplayEnd : MonoBehaviour
{
    public GamePlayStates gameplayStates;
    [SerializeField] GameObject inGameUI;
    [SerializeField] AudioClip victorySound, defeatSound;
    [SerializeField] GameObject endGamePopup, winTitle, defeatTitle;
    [SerializeField] Text goldReceivedText, rpReceivedText;
    [SerializeField] Button retryButton, nextLevelButton;
    [SerializeField] GameObject winGameEffect;
    [SerializeField]
    GameObject bonusShareGame;

    /// <summary>
    /// Holds the RP from EndGame, and OnShareGame adds the share bonus to it for display, so
    /// EndGame must run first.
    /// </summary>
    int bonusRP;

    /// <summary>
    /// Guards OnShareGame so the bonus is granted at most once for this component.
    /// </summary>
    bool shared;

    public void EndGame(bool playerWin, int gold, int rp)
    {
        Debug.Log($"Reward gold {gold} - reward rp {rp}");
        inGameUI.SetActive(false);
        bonusRP = rp;
        winTitle.SetActive(playerWin);
        defeatTitle.SetActive(!playerWin);

        winGameEffect.SetActive(playerWin);

        goldReceivedText.text = gold.ToString();
        rpReceivedText.text = rp.ToString();
        StartCoroutine(DoEndGame(playerWin));
    }

    void Awake()
    {
        // Create the only PlayerModel instance
        PlayerModel.Create();
    }

    public void OnShareGame(int shareBonusRP)
    {
        if (!shared)
        {
            shared = true;
            bonusShareGame.SetActive(false);
            // For example, 120 reward RP and a 500 bonus display 620.
            rpReceivedText.text = (bonusRP + shareBonusRP).ToString();
            PlayerModel.instance.Data.rp += shareBonusRP;
        }
    }


    public IEnumerator DoEndGame(bool playerWin)
    {
        // Waits 1.5 s before the sound and the button choice, then 0.5 s more before the popup, 2
        // s after EndGame in all.
        yield return new WaitForSeconds(1.5f);

        // Play sound
        AudioClip clip = playerWin ? victorySound : defeatSound;
        AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);
        retryButton.gameObject.SetActive(!playerWin);
        nextLevelButton.gameObject.SetActive(playerWin);
        yield return new WaitForSeconds(0.5f);
        endGamePopup.SetActive(true);
    }

    public void OneStepSharing()
    {
        if(AnalyticsManager.Instance != null)
        {
            AnalyticsManager.Instance.OnShareScreenShotEndGameAI();
        }
        StartCoroutine(CROneStepSharing());
    }

    private IEnumerator CROneStepSharing()
    {
        // Waiting for the end of the frame lets the screenshot catch the fully drawn frame.
        yield return new WaitForEndOfFrame();

        // The bonus is granted before the share sheet opens and does not depend on how sharing
        // turns out.
        OnShareGame(500);

        EasyMobile.Sharing.ShareScreenshot(sharingImage: "sharing_image", shareText: "Let's download Battle of Legends", title: string.Empty);
    }
}
