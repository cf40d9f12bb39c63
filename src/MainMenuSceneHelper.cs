/*
 * On scene load, shows either the main menu or the AI pre-start panel, then clears the static flag
 * so it applies only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuSceneHelper : MonoBehaviour
{
	public static bool StartAtPreStartAI {
		get;
		set;
	}

	[SerializeField]
	private GameObject mainMenu;
	[SerializeField]
	private GameObject preStartAi;

	void Awake () 
	{
		mainMenu.SetActive (!StartAtPreStartAI);
		preStartAi.SetActive (StartAtPreStartAI);

		StartAtPreStartAI = false;
	}
}
