using UnityEngine;
using static HostBuilder;

/// <summary>
/// Builds scene_transition: the loader that draws the progress of loading the next scene.
/// </summary>
public static class TransitionScene
{
    public static void Build()
    {
        Add<Camera>(Child(null, "Main Camera")).gameObject.tag = "MainCamera";
        var loader = Child(null, "Loader");
        var progress = Image(loader, "Progress", Sprite("progress bar"));
        progress.fillAmount = 0f;
        var sceneLoader = Add<SceneLoader>(loader,
            "progressbarImage", progress,
            "mainImage", Image(loader, "Splash", Sprite("splash")));
        Add<SceneTransition>(loader, "sceneLoader", sceneLoader);
    }
}
