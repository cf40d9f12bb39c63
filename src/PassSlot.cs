/*
 * Shows one match result as one of two marker objects.
 */
using UnityEngine;
using Lean.Pool;

public enum RankPassState
{
	notplayed = 0,
	fail,
	success
}

public class PassSlot : MonoBehaviour
{
	[SerializeField]
	private GameObject passedGo;

	[SerializeField]
	private GameObject faildGo;

	public void SetPass(RankPassState state)
	{
		// For notplayed both markers are hidden; each of the other states shows exactly one
		// marker.
		passedGo.SetActive(state == RankPassState.success);
		faildGo.SetActive(state == RankPassState.fail);
	}
}
