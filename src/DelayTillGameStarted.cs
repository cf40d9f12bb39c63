/*
 * Base for components that must wait for gameplay: Start checks every frame until the game state
 * is running, then calls OnStartGame once.
 */
using System.Collections;
using UnityEngine;

public abstract class DelayTillGameStarted : MonoBehaviour
{
    [SerializeField] GamePlayStates gameplayStates;

    protected abstract void OnStartGame();

    IEnumerator Start()
    {
        yield return new WaitUntil(() => gameplayStates != null && gameplayStates.CurrentState != null && gameplayStates.CurrentState.Value == GamePlayStates.State.runing);
        OnStartGame();
    }
}
