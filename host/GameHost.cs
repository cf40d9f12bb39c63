using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the Unity player's part at start: makes the shared assets once, registers the scene
/// builders, loads main_menu and runs the first frames.
/// </summary>
public static class GameHost
{
    public static void Start()
    {
        GameAssets.Make();
        Engine.RegisterScene("main_menu", MainMenuScene.Build);
        Engine.RegisterScene("scene_transition", TransitionScene.Build);
        Engine.RegisterScene("main_game", () => MatchScene.Build(false));
        Engine.RegisterScene("main_game_pvp", () => MatchScene.Build(true));
        SceneManager.LoadScene("main_menu");
        Engine.Run(0.2f);
    }
}
