/*
 * Prepares an AI match from the pre-match screen. On enable it waits one frame, rebuilds the saved
 * build from item ids, gives the shop the gold not tied up in that build, and generates the enemy
 * for the current rank. Starting goes either through a rewarded ad, whose completion sets
 * IsBonus10, or straight to StartGameNormal. DoStartGame copies both item lists and the bonus flag
 * into PreAiStartParams, blocks input, saves the build and gold, and loads main_game through
 * scene_transition.
 */
using System.Collections;
using System.Collections.Generic;
using EasyMobile;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreAIMatchControl : MonoBehaviour
{
    [SerializeField] ShopItemManager shopItemManager;
    [SerializeField] EnemyInfoRandom enemyInfoGenerator;
    [SerializeField] GameObject startGameBonusPopup;

    [SerializeField] ItemInfoConfig itemInfoConfig;

    public bool IsBonus10
    {
        get; protected set;
    }

    bool started;

    void OnEnable()
    {
        // The coroutine yields one frame, so PrestartMatch runs on the next frame, after this
        // component's Start.
        StartCoroutine(DoPreStartMatch());
    }

    IEnumerator DoPreStartMatch()
    {
        //Wait something
        yield return null;

        PrestartMatch();
    }

    void Awake()
    {
        PlayerModel.Create();
    }

    void PrestartMatch()
    {
        //Init player holdItems
        List<ItemInfo> itemsToSpawn = new List<ItemInfo>();
        List<ItemInfo> builds = new List<ItemInfo>();
        if (PlayerModel.instance.Data.aiBuilds != null && PlayerModel.instance.Data.aiBuilds.Count > 0)
        {
            foreach (int itemId in PlayerModel.instance.Data.aiBuilds)
            {
                // Saved ids with no matching config entry are dropped from the build.
                var item = itemInfoConfig.configs.Find(x => x.id == itemId);
                if (item != null)
                {
                    builds.Add(item);
                }
            }
        }

        itemsToSpawn.AddRange(builds);

        int totalSpentGold = 0;
        if (itemsToSpawn != null) foreach (ItemInfo item in itemsToSpawn)
            {
                totalSpentGold += item.price;
            }

        int gold = PlayerModel.instance.Data.aiGold;
        // Stored aiGold includes the value of the build, so the shop gets total minus build cost,
        // floored at 0. For example, aiGold 500 and a build costing 320 leave 180.
        int remainGold = Mathf.Clamp(gold - totalSpentGold, 0, 99999999);
        shopItemManager.Init(remainGold, itemsToSpawn);


        //Init enemy holdItems
        enemyInfoGenerator.RandomInit(PlayerModel.instance.Data.aiRankLevel);
    }

    public void StartGameBonus()
    {
        if (!started)
        {
            // When a rewarded ad is ready, the start waits for its completed or skipped event;
            // otherwise the match starts without the bonus.
            if (Advertising.IsRewardedAdReady()) Advertising.ShowRewardedAd();
            else
            {
                StartGameNormal();
            }
        }
    }

    void Start()
    {
        // These are static events, so the handlers are removed in OnDestroy to stop a destroyed
        // screen from receiving them.
        Advertising.RewardedAdCompleted += StartBonusRewardCompleted;
        Advertising.RewardedAdSkipped += StartBonusRewardSkipped;
    }

    void StartBonusRewardCompleted(RewardedAdNetwork arg1, AdLocation arg2)
    {
        IsBonus10 = true;
        StartCoroutine(DoStartGame());
    }
    void StartBonusRewardSkipped(RewardedAdNetwork arg1, AdLocation arg2)
    {
        StartGameNormal();
    }

    void OnDestroy()
    {
        Advertising.RewardedAdCompleted -= StartBonusRewardCompleted;
        Advertising.RewardedAdSkipped -= StartBonusRewardSkipped;
    }

    public void StartGameNormal()
    {
        if (Advertising.IsInterstitialAdReady())
        {
            Advertising.ShowInterstitialAd();
        }
        // The bonus flag is cleared on this path before DoStartGame copies it into
        // PreAiStartParams.
        IsBonus10 = false;
        if (!started)
        {
            StartCoroutine(DoStartGame());
        }
    }

    public void StartGame()
    {
        if (Advertising.IsRewardedAdReady())
        {
            startGameBonusPopup.SetActive(true);
        }
        else
        {
            StartGameNormal();
        }
    }

    void SaveCurrentBuilds()
    {
        List<int> ids = new List<int>();
        if (shopItemManager.PlayerItems != null && shopItemManager.PlayerItems.Count > 0)
        {
            foreach (ItemInfo info in shopItemManager.PlayerItems)
            {
                ids.Add(info.id);
            }
        }
        // The saved build is the list of ids of the items the player holds at launch.
        PlayerModel.instance.Data.aiBuilds = ids;

        var playerSpentItems = shopItemManager.PlayerItems;
        int totalSpentGold = 0;
        if (playerSpentItems != null) foreach (ItemInfo item in playerSpentItems)
            {
                totalSpentGold += item.price;
            }
        int curGold = shopItemManager.Gold.Value;

        // aiGold is stored as spent plus unspent, the reverse of PrestartMatch: an unchanged build
        // of 320 with 180 left saves 500.
        int totalGold = totalSpentGold + curGold;
        PlayerModel.instance.Data.aiGold = totalGold;

        PlayerModel.instance.Save();
    }

    IEnumerator DoStartGame()
    {
        // PreAiStartParams is static, so the values set here survive the scene load for
        // MainGameController to read.
        PreAiStartParams.InitNew();

        PreAiStartParams.EnemyHoldItems = enemyInfoGenerator.HoldItems;
        PreAiStartParams.PlayerHoldItems = shopItemManager.PlayerItems;
        PreAiStartParams.IsBonus10 = IsBonus10;
        // started is set before the wait, so StartGameBonus and StartGameNormal ignore any later
        // presses.
        started = true;

        var cg = GetComponent<CanvasGroup>();
        if (cg != null)
        {
            cg.interactable = false;
        }

        // The 0.25 s pause runs with the canvas non-interactive, before saving and loading.
        yield return new WaitForSeconds(0.25f);

        SaveCurrentBuilds();


        if (AnalyticsManager.Instance != null)
        {
            AnalyticsManager.Instance.OnPlayerPlayAIMode();
        }

        string mainGame = "main_game";
        SceneTransition.CachhingLoadingSceneName = mainGame;
        UnityEngine.SceneManagement.SceneManager.LoadScene("scene_transition");
    }
}
