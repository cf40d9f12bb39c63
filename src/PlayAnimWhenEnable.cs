/*
 * Plays the attached Animation's default clip each time the object is enabled.
 */
using UnityEngine;
using Lean.Pool;

public class PlayAnimWhenEnable : MonoBehaviour
{
	void OnEnable ()
	{
		var animation = GetComponent<Animation> ();
		if (animation != null) {
			animation.Play ();
		}
	}
}
