/*
 * Tags a character with the player slot it belongs to.
 */
using UnityEngine;

public class CharacterIndentify : MonoBehaviour
{
    public enum CharacterMask
    {
        Undefined = 0,
        Player1 = 1,
        Player2 = 2
    };

    public CharacterMask mask;
}
