/*
 * Records which Character fired this object; DamageExecuter reads that owner's stats.
 */
using UnityEngine;

public class Damage : MonoBehaviour
{
    public Character owner { get; set; }
}
