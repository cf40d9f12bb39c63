/*
 * Checks each frame whether the DamageExecuter on the same object has run, then removes the
 * object: despawns it to the Lean pool when needPool is set, otherwise destroys it.
 */
using UnityEngine;

[RequireComponent(typeof(DamageExecuter))]
public class DamageExecutedDestroyer : MonoBehaviour {

	public bool needPool;

	private DamageExecuter executer;

	void Start ()
	{
		executer = GetComponent<DamageExecuter> ();
	}

	void Update () 
	{
		if (executer != null && executer.Executed) {
			DestroyIt ();
		}
	}

	private void DestroyIt()
	{
		if (needPool) {
			Lean.Pool.LeanPool.Despawn (gameObject);
		} else {
			Destroy (gameObject);
		}
	}
}
