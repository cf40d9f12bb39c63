/*
 * At start, replaces the parent character's death sounds with this component's clips, provided a
 * character is found.
 */
using UnityEngine;

public class SpecialCharacterDeathClips : MonoBehaviour
{
    public AudioClip[] deathAudioClips;

    // Use this for initialization
    void Start()
    {
        Character character = GetComponentInParent<Character>();
        if (character != null)
        {
            character.deathSounds = deathAudioClips;
        }
    }
}
