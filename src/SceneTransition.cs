/*
 * Waits until another scene has set the static target name, then hands it to SceneLoader for
 * asynchronous loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneTransition : MonoBehaviour
{

    [SerializeField] SceneLoader sceneLoader;

    public static string CachhingLoadingSceneName { get; set; }

    IEnumerator Start()
    {
        yield return new WaitUntil(() => !string.IsNullOrEmpty(CachhingLoadingSceneName));
        sceneLoader.LoadScene(CachhingLoadingSceneName);
    }
}
