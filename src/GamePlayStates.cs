/*
 * Shared asset holding the match state as a UniRx reactive property that listeners can subscribe
 * to. The property is created on first access, and InitNew sets it to start.
 */
using UniRx;
using UnityEngine;

[CreateAssetMenu(fileName = "gameplayStates", order = 0)]
public class GamePlayStates : ScriptableObject
{
    public enum State
    {
        start,
        runing,
        pause,
        end
    }

    IReactiveProperty<State> currentState;
    public IReactiveProperty<State> CurrentState
    {
        get
        {
            if (currentState == null)
            {
                currentState = new ReactiveProperty<State>();
            }
            return currentState;
        }
    }

    public void InitNew()
    {
        CurrentState.Value = State.start;
    }
}
