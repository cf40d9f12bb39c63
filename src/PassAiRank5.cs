/*
 * Shows the stored pass or fail results of the rank-5 AI series on an array of PassSlot objects.
 * The results are read one frame after each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PassAiRank5 : MonoBehaviour
{
	[SerializeField]
	private PassSlot[] passSlots;

	private void Awake()
	{
		PlayerModel.Create();
	}

	private void OnEnable()
	{
		StartCoroutine(DoRefreshPassedSlot());
	}

	private IEnumerator DoRefreshPassedSlot()
	{
		yield return null;
		RefreshPassedSlot();
	}

	private void RefreshPassedSlot()
	{
		// Entry i is the result of match i, and slots after the last entry show notplayed.
		List<bool> passedSet = PlayerModel.instance.Data.passedAiRank5;

		int i = 0;

		// With [true, true, false] and 5 slots, the slots show success, success, fail, notplayed,
		// notplayed.
		if (passedSet != null && passedSet.Count > 0)
		{
			foreach (PassSlot slot in passSlots)
			{
				if (i < passedSet.Count)
				{
					slot.SetPass(passedSet[i] == true ? RankPassState.success : RankPassState.fail);
				}
				else
				{
					slot.SetPass(RankPassState.notplayed);
				}

				++i;
			}
		}
		else
		{
			// A null or empty list marks every slot as not played.
			foreach (PassSlot slot in passSlots)
			{
				slot.SetPass(RankPassState.notplayed);
			}
		}
	}
}
