/*
 * Shows the two-player result screen: EndGame sets each side's win or defeat title and the RP
 * text, then after 1.5 s a sound plays, and after another 0.5 s the popup appears.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameplayEndPvp: MonoBehaviour
{
    public GamePlayStates gameplayStates;
    [SerializeField] AudioClip victorySound, defeatSound;
    [SerializeField] GameObject endGamePopup, winTitle1, defeatTitle1, winTitle2, defeatTitle2;
    [SerializeField] Text rpReceivedText;

    public void EndGame(bool player1Win, int rp)
    {
        Debug.Log($"Reward rp{rp}");
        
        // The titles are mirrored, so when player 1 wins, player 2 shows the defeat title, and the
        // reverse.
        winTitle1.SetActive(player1Win);
        defeatTitle1.SetActive(!player1Win);
        winTitle2.SetActive(!player1Win);
        defeatTitle2.SetActive(player1Win);

        rpReceivedText.text = rp.ToString();
        StartCoroutine(DoEndGame());
    }

    public IEnumerator DoEndGame()
    {
        yield return new WaitForSeconds(1.5f);

        // Play sound
        AudioClip clip = victorySound ;
        // The victory sound plays for either result, and defeatSound is not used here.
        AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);
        yield return new WaitForSeconds(0.5f);
        endGamePopup.SetActive(true);
    }
}
