/*
 * Runs the match intro: shows the start panel, plays the start sound after one second, then one
 * second later sets the shared state to running and hides the panel. Setting that state is what
 * lets components waiting on it start.
 */
using System.Collections;
using UnityEngine;

public class GameplayStater : MonoBehaviour
{
    public GamePlayStates gameplayStates;
    [SerializeField] GameObject startPanel;
    [SerializeField] AudioClip startGameSound;

    public void StartGame()
    {
        StartCoroutine(DoStartGame());
    }

    public IEnumerator DoStartGame()
    {
        startPanel.SetActive(true);
        yield return new WaitForSeconds(1);
        AudioSource.PlayClipAtPoint(startGameSound, Camera.main.transform.position);
        yield return new WaitForSeconds(1);
        gameplayStates.CurrentState.Value = GamePlayStates.State.runing;
        startPanel.SetActive(false);
    }
}
