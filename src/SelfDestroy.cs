/*
 * Each time the object is enabled, waits timeAlive seconds and then despawns it to the Lean pool,
 * so a respawned copy restarts the countdown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Lean.Pool;

public class SelfDestroy : MonoBehaviour
{
	public float timeAlive;

	void OnEnable ()
	{
		StartCoroutine (DoDestroyCountDown ());
	}

	private IEnumerator DoDestroyCountDown ()
	{
		yield return new WaitForSeconds (timeAlive);
		DestroyIt ();
	}

	private void DestroyIt ()
	{
		LeanPool.Despawn (gameObject);
	}
}
