/*
 * Behavior Designer condition that succeeds when the cached EnemyController has no CurrentPlayer
 * or that player is dead, and fails otherwise. An EnemyController must be on the same object.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;

public class IsPlayerDead : Conditional
{
	private EnemyController enemyController;
	public override void OnAwake()
	{
		enemyController = transform.GetComponent<EnemyController>();
	}

	public override TaskStatus OnUpdate()
	{
		if(enemyController.CurrentPlayer == null)
		{
			return TaskStatus.Success;
		}
		else if(enemyController.CurrentPlayer.IsDead())
		{
			return TaskStatus.Success;
		}
		return TaskStatus.Failure;
	}
}
