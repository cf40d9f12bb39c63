/*
 * Turns on the enemy's BehaviorTree component once the gameplay state becomes running.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class EnemyDelayStart : DelayTillGameStarted
{
    [SerializeField] BehaviorTree bt;

    protected override void OnStartGame()
    {
        Debug.Log("Start enemy ai");
        bt.enabled = true;
    }
}
