/*
 * Pause popup that freezes game time while it is active. It restores normal time when it is hidden
 * or destroyed, and can return to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using Lean.Pool;

public class PauseGamePopup : MonoBehaviour
{
    public void OnEnable()
    {
        // A time scale of 0 stops Time.deltaTime-driven movement, but unscaled time still runs.
        Time.timeScale = 0f;
    }

    public void OnDisable()
    {
        Time.timeScale = 1f;
    }   

    void OnDestroy()
    {
        // Restores time also on destroy, for example when a scene load removes the popup while it
        // is still shown.
        Time.timeScale = 1f;
    }

    public void BackToMenu()
    {
        // Stores the target scene name on SceneTransition, then loads the transition scene.
        SceneTransition.CachhingLoadingSceneName = "main_menu";
        SceneManager.LoadScene("scene_transition");
    }

    public void ContinueGame()
    {
        Close();
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void Open()
    {
        this.gameObject.SetActive(true);
    }
}
