/*
 * Behavior Designer condition that succeeds when this object's Health reports dead, and fails when
 * it is alive or no Health was found at awake.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;

public class IsDead : Conditional
{
	private Health health;
	public override void OnAwake()
	{
		health = transform.GetComponent<Health>();
	}

	public override TaskStatus OnUpdate()
	{
		if(health != null){
			if(health.IsDead()){
				 return TaskStatus.Success;
			}
		}
		return TaskStatus.Failure;
	}
}
