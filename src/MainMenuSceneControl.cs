/*
 * Drives the main menu. It switches between three panels, launches a PvP match through the
 * scene-transition scene, and saves the player model when the app pauses or quits. Awake creates
 * the player model before any of this runs.
 */
using EasyMobile;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuSceneControl : MonoBehaviour
{
    [SerializeField] GameObject mainMenuPanel, aiPreStartPanel, characterInfoPanel;

    /// <summary>
    /// Each of the three panel methods activates one panel and deactivates the other two.
    /// </summary>
    public void OpenMainMenu()
    {
        mainMenuPanel.SetActive(true);
        aiPreStartPanel.SetActive(false);
        characterInfoPanel.SetActive(false);
    }

    public void StartAIMatch()
    {
        mainMenuPanel.SetActive(false);
        aiPreStartPanel.SetActive(true);
        characterInfoPanel.SetActive(false);
    }

    public void OpenCharacterInfo()
    {
        mainMenuPanel.SetActive(false);
        aiPreStartPanel.SetActive(false);
        characterInfoPanel.SetActive(true);
    }

    public void StartPvPMatch()
    {
        if (Advertising.IsInterstitialAdReady())
        {
            Advertising.ShowInterstitialAd();
        }
        if (AnalyticsManager.Instance != null)
        {
            AnalyticsManager.Instance.OnPlayerPlayPvPMode();
        }

        string mainGame = "main_game_pvp";
        // The target name is set before scene_transition loads, because that scene waits for it in
        // Start.
        SceneTransition.CachhingLoadingSceneName = mainGame;
        UnityEngine.SceneManagement.SceneManager.LoadScene("scene_transition");
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Debug.Log("Paused");
            // Saving on pause as well as on quit keeps progress if the app is stopped while in the
            // background.
            PlayerModel.instance.Save();

        }
        else Debug.Log("resumed");
    }

    void Awake()
    {
        PlayerModel.Create();
    }

    void OnApplicationQuit()
    {

        Debug.Log("Quit");
        // An exception thrown while saving at quit is swallowed, so quitting continues.
        try
        {
            PlayerModel.instance.Save();
        }
        catch (System.Exception)
        {

        }
    }

    public void OpenPlayStore()
    {
        Application.OpenURL("market://details?id=com.example.arenagame");
    }
}
