/*
 * Runs a match between the Player1 and Player2 characters. Start gives both of them
 * Character.baseParams, starts the match and subscribes to the death event. The first death sets
 * PlayerWin from Player1's side, and EndGame, guarded by GameEnded, sets the end state. It then
 * adds rank points to the player model, saves it and passes the result to GameplayEndPvp.
 */
using System;
using System.Collections.Generic;
using EasyMobile;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainGameControllerPvp : MonoBehaviour
{

    [SerializeField] GamePlayStates gameplayStates;
    [SerializeField] GamePlayEventHub gameplayEventHub;

    void Start()
    {
        SetCharacterParams();
        StartNewGame();
        gameplayEventHub.onCharacterDeath += OnPlayerDeath;
    }

    void SetCharacterParams()
    {
        Character[] chars = FindObjectsOfType<Character>();
        List<Character> allCharacters = new List<Character>();
        allCharacters.AddRange(chars);
        var player = allCharacters.Find(x => x.GetMask() == CharacterIndentify.CharacterMask.Player1);
        if (player != null)
        {
            // Both sides get the same base parameters, with no items, skins or upgrades applied.
            player.SetParams(Character.baseParams);
        }

        var boss = allCharacters.Find(x => x.GetMask() == CharacterIndentify.CharacterMask.Player2);
        if (boss != null)
        {
            boss.SetParams(Character.baseParams);
        }
    }

    /// <summary>
    /// The event hub is shared by every match, so the controller unsubscribes when it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        gameplayEventHub.onCharacterDeath -= OnPlayerDeath;
    }


    public void OnPlayerDeath(Character character)
    {
        if (character != null) CharacterDeath(character.gameObject);
    }

    public void StartNewGame()
    {
        gameplayStates.InitNew();
        gameplayStates.CurrentState.Value = GamePlayStates.State.start;

        GetComponent<GameplayStater>().StartGame();

    }


    public bool GameEnded { get; protected set; }


    [ContextMenu("EndGame")]
    public void EndGame()
    {
        if (!GameEnded)
        {
            GameEnded = true;
            if (gameplayStates.CurrentState.Value != GamePlayStates.State.end)
                gameplayStates.CurrentState.Value = GamePlayStates.State.end;

            //Calculate point.

            float bonusGold = 0;
            if (PlayerModel.instance.Data.upgradedStats != null)
            {
                var bonusData = PlayerModel.instance.Data.upgradedStats.Find(x => x.type == PlayerStat.gold);
                if (bonusData != null) bonusGold = bonusData.level * 0.02f; //Mỗi level tăng 2%
            }

            // A roll of 100–199 is scaled by the gold-stat bonus and then by 5% per AI rank level.
            // For example, roll 150 at gold level 5 gives 165, and at rank 10 that becomes 165 ×
            // 1.5 = 247.5, which RoundToInt takes to 248.
            int total_rp = Mathf.RoundToInt(UnityEngine.Random.Range(100, 200) * (1 + bonusGold));

            total_rp = Mathf.RoundToInt(total_rp * (PlayerModel.instance.Data.aiRankLevel * 0.05f + 1)); //Mỗi rank tăng 5% thưởng

            // Only rp changes here; gold, rank and loss streak are untouched, and rp is awarded on
            // a loss as well as a win.
            PlayerModel.instance.Data.rp += total_rp;

            PlayerModel.instance.Save();

            GetComponent<GameplayEndPvp>().EndGame(PlayerWin, total_rp);

        }
    }

    public bool PlayerWin { get; protected set; }

    public void CharacterDeath(GameObject deathCharacter)
    {
        CharacterIndentify identify = deathCharacter.GetComponent<CharacterIndentify>();
        // PlayerWin is true whenever anyone but Player1 dies.
        if (identify.mask != CharacterIndentify.CharacterMask.Player1)
        {
            PlayerWin = true;
        }
        else
        {
            PlayerWin = false;
        }

        EndGame();
    }

    public void BackToMenu()
    {
        if (Advertising.IsInterstitialAdReady())
        {
            Advertising.ShowInterstitialAd();
        }
        SceneTransition.CachhingLoadingSceneName = "main_menu";
        UnityEngine.SceneManagement.SceneManager.LoadScene("scene_transition");
    }

    public void Retry()
    {
        if (Advertising.IsInterstitialAdReady()) Advertising.ShowInterstitialAd();
        if (AnalyticsManager.Instance != null)
        {
            AnalyticsManager.Instance.OnPlayerPlayPvPMode();
        }
        // Retry reloads main_game_pvp directly, without going through scene_transition.
        SceneManager.LoadScene("main_game_pvp");
    }

    void Awake()
    {
        // PlayerModel.Create runs in Awake, ahead of Start and any death event, before EndGame
        // uses PlayerModel.instance.
        PlayerModel.Create();
    }
}
