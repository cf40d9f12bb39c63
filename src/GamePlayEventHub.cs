/*
 * Asset-based event channel: calling CharacterDeath raises onCharacterDeath for every subscriber,
 * or does nothing when there are none.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "gameplayEventHub", order = 0)]
public class GamePlayEventHub : ScriptableObject
{
    public event Action<Character> onCharacterDeath;

    public void CharacterDeath(Character character)
    {
        if (onCharacterDeath != null)
        {
            onCharacterDeath.Invoke(character);
        }
    }
}
