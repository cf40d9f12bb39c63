/*
 * Shows the player's AI rank points as a text label, and reads the model one frame after each
 * enable. Awake makes sure the PlayerModel exists, OnEnable starts a coroutine, and the coroutine
 * writes the label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AiRankPointView : MonoBehaviour
{
	private void Awake()
	{
		PlayerModel.Create();
	}

	private IEnumerator DoUpdatePoint()
	{
		// Waits one frame, so the model is read after the Start calls of objects active in the
		// scene have run.
		yield return null;
		UpdatePoint();
	}

	private void UpdatePoint()
	{
        // The value is wrapped in rich-text size tags, so 250 shows as a large "250" followed by "
        // Points".
        GetComponent<Text>().text = string.Format("<size=40>{0}</size>  Points", PlayerModel.instance.Data.aiRankPoint);
	}

	private void OnEnable()
	{
		StartCoroutine(DoUpdatePoint());
	}
}
