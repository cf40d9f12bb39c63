/*
 * Runs one match against an AI opponent. Start applies stats to the player and the boss, starts
 * the match and subscribes to the event hub's death event. When a character dies, CharacterDeath
 * sets PlayerWin from the dead character's mask and calls EndGame. EndGame moves the state to end,
 * awards gold and rank points, updates the rank level and promotion-series history, saves the
 * player model and passes the result to GameplayEnd. The remaining public methods leave through
 * scene_transition after offering an interstitial ad.
 */
using System;
using System.Collections.Generic;
using EasyMobile;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainGameController : MonoBehaviour
{

    [SerializeField] GamePlayStates gameplayStates;
    [SerializeField] GamePlayEventHub gameplayEventHub;
    [SerializeField] SkinsConfig skinsConfig;

    void Start()
    {
        SetCharacterParams();

        StartNewGame();
        gameplayEventHub.onCharacterDeath += OnPlayerDeath;
    }

    void SetCharacterParams()
    {
        // The array is copied into a List so Find can take a predicate; the player is the first
        // character masked Player1, and the boss is the first masked Undefined.
        Character[] chars = FindObjectsOfType<Character>();
        List<Character> allCharacters = new List<Character>();
        allCharacters.AddRange(chars);
        var player = allCharacters.Find(x => x.GetMask() == CharacterIndentify.CharacterMask.Player1);
        if (player != null)
        {
            // PreAiStartParams is static and is filled by PreAIMatchControl before this scene
            // loads, so items and the bonus flag carry across the scene change.
            List<ItemInfo> itemsToSpawn = PreAiStartParams.PlayerHoldItems;

            bool bonus = PreAiStartParams.IsBonus10;
            float bonuspercent = 0;
            // IsBonus10 is set when the rewarded ad completes on the pre-match screen; here it
            // becomes a 0.10 fraction passed to the parameter builder.
            if (bonus) bonuspercent = 0.10f;

            List<BonusParams> allBonusParams = new List<BonusParams>();
            // Each unlocked skin key that matches a skinsConfig entry adds that skin's
            // bonusParams; keys with no match are skipped.
            if (PlayerModel.instance.Data.unlockedSkins != null) foreach (string key in PlayerModel.instance.Data.unlockedSkins)
                {
                    var skinData = skinsConfig.skinList.Find(x => x.key == key);
                    if (skinData != null) allBonusParams.Add(skinData.bonusParams);
                }

            CharacterParams characterPlayerParams = Character.BuildCharacterParamsWithItem(Character.baseParams,
            itemsToSpawn, PlayerModel.instance.Data.upgradedStats, (Rank)PlayerModel.instance.Data.aiRankLevel, allBonusParams, bonuspercent);
            player.SetParams(characterPlayerParams);
        }

        var boss = allCharacters.Find(x => x.GetMask() == CharacterIndentify.CharacterMask.Undefined);
        if (boss != null)
        {
            List<ItemInfo> itemsToSpawn2 = PreAiStartParams.EnemyHoldItems;
            // The boss's stats are scaled from the player's own AI rank level and rank points
            // rather than from any boss setting.
            CharacterParams characterBossParams = Character.BuildAiCharacterParamsWithItem(Character.aiBaseParams,
            itemsToSpawn2, PlayerModel.instance.Data.aiRankLevel, PlayerModel.instance.Data.aiRankPoint);
            boss.SetParams(characterBossParams);
        }
        //BUILD BPARAMS OF BOSS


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
        // A null character is ignored, so a death event without a character cannot end the match.
        if (character != null) CharacterDeath(character.gameObject);
    }

    public void StartNewGame()
    {
        gameplayStates.InitNew();
        // The state is set to start only after InitNew has reset the states.
        gameplayStates.CurrentState.Value = GamePlayStates.State.start;

        GetComponent<GameplayStater>().StartGame();

    }


    public bool GameEnded { get; protected set; }


    [ContextMenu("EndGame")]
    public void EndGame()
    {
        // GameEnded makes the reward and rank logic run at most once per controller; later deaths
        // or context-menu calls do nothing.
        if (!GameEnded)
        {
            GameEnded = true;
            if (gameplayStates.CurrentState.Value != GamePlayStates.State.end)
                gameplayStates.CurrentState.Value = GamePlayStates.State.end;

            //Calculate point.

            float goldBonusPercent = 0;
            if (PlayerModel.instance.Data.upgradedStats != null)
            {
                var goldBonus = PlayerModel.instance.Data.upgradedStats.Find(x => x.type == PlayerStat.gold);
                // Each level of the gold stat adds 2%, so level 5 gives 0.10.
                if (goldBonus != null) goldBonusPercent = goldBonus.level * 0.02f; //Mỗi level tăng 2%
            }
            // The integer Random.Range excludes its maximum, so a win rolls 100–139 gold and a
            // loss 40–59, both scaled by 1 + bonus. For example, a win roll of 120 at gold level 5
            // gives 120 × 1.1 = 132.
            int totalGold = PlayerWin ? Mathf.RoundToInt(UnityEngine.Random.Range(100, 140) * (1 + goldBonusPercent)) : Mathf.RoundToInt(UnityEngine.Random.Range(40, 60) * (1 + goldBonusPercent));
            // Rank points use the same gold bonus: a win rolls 400–799 and a loss 100–299.
            int total_rp = PlayerWin ? Mathf.RoundToInt(UnityEngine.Random.Range(400, 800) * (1 + goldBonusPercent)) : Mathf.RoundToInt(UnityEngine.Random.Range(100, 300) * (1 + goldBonusPercent));

            // At rank 10 the factor is 1 + 10 × 0.069 = 1.69, so 500 rp becomes 845.
            total_rp = Mathf.RoundToInt(total_rp * (PlayerModel.instance.Data.aiRankLevel * 0.069f + 1)); //Mỗi rank tăng 6.9% RP

            // The ad bonus adds a flat 1000 rp only on a win, after rank scaling.
            if (PreAiStartParams.IsBonus10 && PlayerWin)
            {
                //+1k rp
                total_rp += 1000;
            }

            PlayerModel.instance.Data.aiGold += totalGold;

            PlayerModel.instance.Data.rp += total_rp;

            // At rank 0, a win moves the player to rank 1 and points reset to 0 either way; a loss
            // keeps rank 0.
            if (PlayerModel.instance.Data.aiRankLevel == 0)
            {
                if (PlayerWin) PlayerModel.instance.Data.aiRankLevel = 1;
                PlayerModel.instance.Data.aiRankPoint = 0;

            }
            else if (PlayerModel.instance.Data.aiRankLevel >= 27)
            {
                // From rank 27 up, points simply accumulate, and each full 100 adds a level above
                // 27. For example, 250 points gives 27 + 2 = 29, while zero or negative points
                // keep level 27.
                if (PlayerWin)
                {
                    PlayerModel.instance.Data.aiRankPoint += UnityEngine.Random.Range(10, 40);
                }
                else
                {
                    PlayerModel.instance.Data.aiRankPoint -= UnityEngine.Random.Range(5, 15);
                }

                int plusRankLevel = PlayerModel.instance.Data.aiRankPoint > 0 ? PlayerModel.instance.Data.aiRankPoint / 100 : 0;
                int totalRankLevel = 27 + plusRankLevel;
                PlayerModel.instance.Data.aiRankLevel = totalRankLevel;
                if (AnalyticsManager.Instance != null)
                {
                    AnalyticsManager.Instance.OnChallengeScore(PlayerModel.instance.Data.aiRankPoint);
                }
            }
            else
            {
                // Ranks 1–26 are handled here. roundPoint is clamped to 0–100 and is used only
                // while the player has not yet reached 100.
                int currentPoint = PlayerModel.instance.Data.aiRankPoint;
                int ranklevel = PlayerModel.instance.Data.aiRankLevel;
                int roundPoint = PlayerWin ? currentPoint + UnityEngine.Random.Range(40, 60) : currentPoint - UnityEngine.Random.Range(10, 30);
                roundPoint = Mathf.Clamp(roundPoint, 0, 100);

                // A stored 100 means the player is inside a promotion series; this match counts
                // toward the series and roundPoint is ignored.
                if (currentPoint >= 100)
                {

                    //ROUND 3 CONDITION
                    bool isRound3Check = false;
                    bool isRound5Check = false;

                    // In this branch ranklevel is 1–26, so the five-match series applies at 5, 10,
                    // 15, 20, 25 and 26 and the three-match series at every other rank.
                    if (ranklevel >= 26 || (ranklevel % 5 == 0 && ranklevel != 0)) //26, 5, 10, 15, 20, 25
                    {
                        isRound5Check = true;
                    }
                    else
                    {
                        isRound3Check = true;
                    }
                    if (isRound3Check) //ROUND 3
                    {
                        // passedAiRank3 keeps this series' results, one entry per match. Two wins
                        // promote and two losses fail, for example [true, false, true] promotes on
                        // the third match. Either outcome clears both lists.
                        PlayerModel.instance.Data.passedAiRank3.Add(PlayerWin);

                        List<bool> winter = new List<bool>();
                        winter.AddRange(PlayerModel.instance.Data.passedAiRank3.FindAll(x => x == true));

                        List<bool> loser = new List<bool>();
                        loser.AddRange(PlayerModel.instance.Data.passedAiRank3.FindAll(x => x == false));

                        if (winter.Count >= 2)
                        {
                            Debug.Log("Up rank 3");
                            PlayerModel.instance.Data.aiRankLevel += 1;
                            PlayerModel.instance.Data.aiRankPoint = 0;
                            PlayerModel.instance.Data.passedAiRank3.Clear();
                            PlayerModel.instance.Data.passedAiRank5.Clear();
                        }
                        else if (loser.Count >= 2)
                        {
                            Debug.Log("Fail rank 3");
                            // A failed series drops points to 70–89, below 100, so the next match
                            // goes back to ordinary point gain.
                            PlayerModel.instance.Data.aiRankPoint = UnityEngine.Random.Range(70, 90);
                            PlayerModel.instance.Data.passedAiRank3.Clear();
                            PlayerModel.instance.Data.passedAiRank5.Clear();
                        }

                    }
                    else if (isRound5Check) //ROUND 5
                    {

                        // The five-match series ends at three wins or three losses; a failure
                        // drops points to 55–79.
                        PlayerModel.instance.Data.passedAiRank5.Add(PlayerWin);

                        List<bool> winter = new List<bool>();
                        winter.AddRange(PlayerModel.instance.Data.passedAiRank5.FindAll(x => x == true));

                        List<bool> loser = new List<bool>();
                        loser.AddRange(PlayerModel.instance.Data.passedAiRank5.FindAll(x => x == false));

                        if (winter.Count >= 3)
                        {
                            Debug.Log("Up rank 5");
                            PlayerModel.instance.Data.aiRankLevel += 1;
                            PlayerModel.instance.Data.aiRankPoint = 0;
                            PlayerModel.instance.Data.passedAiRank3.Clear();
                            PlayerModel.instance.Data.passedAiRank5.Clear();
                        }
                        else if (loser.Count >= 3)
                        {
                            Debug.Log("Fail rank 5");
                            PlayerModel.instance.Data.aiRankPoint = UnityEngine.Random.Range(55, 80);
                            PlayerModel.instance.Data.passedAiRank3.Clear();
                            PlayerModel.instance.Data.passedAiRank5.Clear();
                        }
                    }
                }
                else
                {
                    // First arrival at 100 pins the points to exactly 100 and clears both series
                    // lists, so the series starts fresh next match. For example, 80 + 45 = 125 is
                    // clamped and stored as 100.
                    if (currentPoint < 100 && roundPoint >= 100) //Đạt 100 điểm lần đầu => chạm ngưỡng rank tiếp theo.
                    {
                   
                            //Reach match 3 or 5 or default
                            PlayerModel.instance.Data.aiRankPoint = 100;
                            PlayerModel.instance.Data.passedAiRank3.Clear();
                            PlayerModel.instance.Data.passedAiRank5.Clear();
                    }
                    else
                    {
                        // Otherwise the clamped value is stored, so 20 − 25 becomes 0 and never
                        // goes negative.
                        PlayerModel.instance.Data.aiRankPoint = roundPoint;
                    }
                }

            }
            if (PlayerWin)
            {
                // continiousFail counts consecutive losses and resets on any win.
                PlayerModel.instance.Data.continiousFail = 0;
            }
            else
            {
                PlayerModel.instance.Data.continiousFail++;
            }

            // The model is saved before analytics and the result screen run.
            PlayerModel.instance.Save();

            if (AnalyticsManager.Instance != null)
            {
                if (PlayerWin) AnalyticsManager.Instance.OnPlayerWin(PlayerModel.instance.Data.aiRankLevel);
                else AnalyticsManager.Instance.OnPlayerLose(PlayerModel.instance.Data.aiRankLevel);
            }

            // The result screen receives the gold and rp figures before the rank-point additions,
            // including the 1000 ad bonus.
            GetComponent<GameplayEnd>().EndGame(PlayerWin, totalGold, total_rp);

        }
    }

    public bool PlayerWin { get; protected set; }

    public void CharacterDeath(GameObject deathCharacter)
    {
        CharacterIndentify identify = deathCharacter.GetComponent<CharacterIndentify>();
        // Any death other than Player1's counts as a win, including the boss masked Undefined.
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
        // The ad is shown only if one is ready; the scene change proceeds either way.
        if (Advertising.IsInterstitialAdReady())
        {
            Advertising.ShowInterstitialAd();
        }
        // SceneTransition waits in its Start for this static name, so it must be set before
        // scene_transition is loaded.
        SceneTransition.CachhingLoadingSceneName = "main_menu";
        UnityEngine.SceneManagement.SceneManager.LoadScene("scene_transition");
    }

    public void NextLevel()
    {
        if (Advertising.IsInterstitialAdReady())
        {
            Advertising.ShowInterstitialAd();
        }
        SceneTransition.CachhingLoadingSceneName = "main_menu";

        // Unlike BackToMenu, this sets MainMenuSceneHelper.StartAtPreStartAI before loading; Retry
        // does the same and also reports to analytics.
        MainMenuSceneHelper.StartAtPreStartAI = true;
        UnityEngine.SceneManagement.SceneManager.LoadScene("scene_transition");
    }

    public void Retry()
    {
        if (Advertising.IsInterstitialAdReady())
        {
            Advertising.ShowInterstitialAd();
        }
        if (AnalyticsManager.Instance != null)
        {
            AnalyticsManager.Instance.OnPlayerPlayAIMode();
        }
        SceneTransition.CachhingLoadingSceneName = "main_menu";
        MainMenuSceneHelper.StartAtPreStartAI = true;
        UnityEngine.SceneManagement.SceneManager.LoadScene("scene_transition");
    }
}
