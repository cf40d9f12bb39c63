/*
 * Presets the transition target to main_game during Awake.
 */
using UnityEngine;

public class TestSceneTransition : MonoBehaviour
{
    void Awake()
    {
        //Test Harness
        SceneTransition.CachhingLoadingSceneName = "main_game";
    }
}
