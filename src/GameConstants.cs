/*
 * Holds one public float constant, limitHorizontalMove, set to 6.9.
 */
using UnityEngine;

public class GameConstants {
    public const float limitHorizontalMove = 6.9f;
}
