/*
 * Holds a single public gold amount, currentGold, as a float.
 */
using UnityEngine;

public class ItemBuildScreenManager : MonoBehaviour
{
    public float currentGold;
}
