/*
 * Covers the pre-match shop and the start of an AI match through the console. It tests listing,
 * preview, buying, selling and the one free item, the limits on items and gold, and the opponent's
 * rank-based loadout from LevelItemConfig.bundles. It also follows the start-match path with and
 * without a rewarded ad. Gold starts at 500 after Start unless a test sets Data.aiGold first, and
 * the player's attack reads 69 with no items.
 */
using System.Linq;
using EasyMobile;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class ShopJobTests
{
    /// <summary>
    /// Looked up on each use, so it always reads the shop of the game most recently started.
    /// </summary>
    static ShopItemManager Shop
    {
        get { return Get<ShopItemManager>("Shop"); }
    }

    [Fact]
    public void TheShopListsSelectsBuysSellsAndGivesOneFreeItem()
    {
        Start();
        Do("click PlayAIButton", "wait 0.1");
        var listed = CommandConsole.ActiveObjects().Select(go => go.GetComponent<ShopItem>()).Where(item => item != null).ToList();
        // Items flagged disableOnShop are left out of the list.
        Assert.Equal(GameAssets.Items.configs.Count(item => !item.disableOnShop), listed.Count);
        Assert.DoesNotContain(listed, item => item.Info.disableOnShop);

        Do("click ShopItem(Clone) 1");
        Assert.Equal("Iron Sword", TextOf("Preview/Name"));
        Assert.Equal("350", TextOf("Preview/Price"));
        Assert.Equal("<color=#00ff00ff>Attack +15\n</color>\n", TextOf("Preview/Stats"));
        // Buying the 350 item leaves 150 of 500 and adds its 15 attack (69 → 84). With 150 left
        // the same item can't be bought again, so the button disables and the item shows CantBuy.
        Do("click BuyButton");
        Assert.Equal("150", TextOf("Shop/Gold"));
        Assert.Equal("Iron Sword", Get<Image>("PlayerInventory/Slot").sprite.name);
        Assert.Equal("84", TextOf("PlayerStats/AD"));
        Assert.False(Get<Button>("BuyButton").interactable);
        Assert.True(Find("ShopItem(Clone)/CantBuy").activeSelf);

        // Clicking an inventory slot sells the item back for its full price.
        Do("click PlayerInventory/Slot");
        Assert.Equal("500", TextOf("Shop/Gold"));
        Assert.Empty(Shop.PlayerItems);
        Assert.Null(Get<Image>("PlayerInventory/Slot").sprite);

        // The free item is given once; the second click does nothing and costs no gold.
        Do("click FreeItemButton", "click FreeItemButton");
        Assert.Equal(1054, Shop.PlayerItems.Single().id);
        Assert.False(Get<Button>("FreeItemButton").interactable);
        Assert.Equal("500", TextOf("Shop/Gold"));

        // A null selection empties the preview and disables buying.
        Shop.SelectItem(null);
        Assert.Equal(string.Empty, TextOf("Preview/Name"));
        Assert.False(Get<Button>("BuyButton").interactable);
    }

    [Fact]
    public void NoBuyPastSixItemsOrWithoutTheGoldAndBadSellsAreIgnored()
    {
        Start();
        Data.aiGold = 2100;
        Do("click PlayAIButton", "wait 0.1", "click ShopItem(Clone) 2");
        // Item 2 costs 300 here, so six buys take 1800 of 2100. The seventh is refused at the
        // six-item limit, which also blocks the free item.
        for (int i = 0; i < 7; i++)
        {
            Do("click BuyButton");
        }
        Assert.Equal(6, Shop.PlayerItems.Count);
        Assert.Equal(300, Shop.Gold.Value);
        Do("click FreeItemButton");
        Assert.Equal(6, Shop.PlayerItems.Count);

        // Indexes outside 0..5 are ignored. Selling slot 0 refunds 300, and the BuyItem(1304) that
        // follows leaves count and gold as they were.
        Shop.SellItem(6);
        Shop.SellItem(-1);
        Assert.Equal(6, Shop.PlayerItems.Count);
        Shop.SellItem(0);
        Shop.BuyItem(1304);
        Assert.Equal(5, Shop.PlayerItems.Count);
        Assert.Equal(600, Shop.Gold.Value);
    }

    [Fact]
    public void TheOpponentGetsTheBadgeItemsAndStatsOfThePlayersRankLevel()
    {
        Start();
        // At rank level 21 the enemy shows the Diamond V badge, a six-item loadout led by a
        // defence item, and a +21% damage reduce passive.
        Data.aiRankLevel = 21;
        Do("click PlayAIButton", "wait 0.1");

        var enemy = Get<EnemyInfoRandom>("Enemy");
        Assert.Equal("Diamond V", TextOf("EnemyRankName"));
        Assert.Equal("Diamond V", Get<Image>("EnemyRank").sprite.name);
        Assert.Equal(6, enemy.HoldItems.Count);
        Assert.Equal(ItemLogicType.Def, enemy.HoldItems[0].logicType);
        Assert.Equal(4, enemy.HoldItems.Count(item => item.logicLevel == 2));
        Assert.Equal(6, CommandConsole.Matches("EnemyInventory/Slot").Count(go => go.GetComponent<Image>().sprite != null));
        Assert.Equal("PASSIVE : Damage Reduce <size=12>+21%</size>", TextOf("DamageReduce"));
    }

    [Fact]
    public void LoadoutsFollowTheTiersDefenceFirstAtMostOneBootAndSixItems()
    {
        Start();
        Do("click PlayAIButton", "wait 0.1");
        var enemy = Get<EnemyInfoRandom>("Enemy");
        // For each of the 28 bundle rows, the tier counts match level0..level3 and the first item
        // is defence. Each loadout has one or two defence items and at most one boot.
        for (int level = 0; level < 28; level++)
        {
            enemy.RandomInit(level);
            var bundle = LevelItemConfig.bundles[level];
            var items = enemy.HoldItems;
            Assert.Equal(new[] { bundle.level0, bundle.level1, bundle.level2, bundle.level3 },
                Enumerable.Range(0, 4).Select(tier => items.Count(item => item.logicLevel == tier)));
            Assert.Equal(ItemLogicType.Def, items[0].logicType);
            Assert.InRange(items.Count(item => item.logicType == ItemLogicType.Def), 1, 2);
            Assert.InRange(items.Count(item => item.logicType == ItemLogicType.Boot), 0, 1);
        }
        // Boots are a random pick, so across 20 rolls at level 8 at least one must carry one.
        Assert.Contains(Enumerable.Range(0, 20), i =>
        {
            enemy.RandomInit(8);
            return enemy.HoldItems.Any(item => item.logicType == ItemLogicType.Boot);
        });

        // The shared static row is restored before asserting, so a failure cannot leave it changed
        // for later tests. An oversized tier still yields six items.
        var saved = LevelItemConfig.bundles[0];
        LevelItemConfig.bundles[0] = new AiLevelBundle { level0 = 9 };
        enemy.RandomInit(0);
        LevelItemConfig.bundles[0] = saved;
        Assert.Equal(6, enemy.HoldItems.Count);
    }

    [Fact]
    public void WithoutAnAdTheMatchStartsAtOnceSavingTheBuildAndAllTheGold()
    {
        Start();
        // With no rewarded ad loaded, Start skips the bonus popup and locks the panel while the
        // scene changes.
        Do("click PlayAIButton", "wait 0.1", "click ShopItem(Clone) 1", "click BuyButton", "click StartButton");
        Assert.False(Shown("BonusPopup"));
        Assert.False(Get<CanvasGroup>("AiPreStartPanel").interactable);

        Do("wait 0.3");
        Assert.Equal("scene_transition", Engine.ActiveScene);
        // The bought item's id is saved as the build, and aiGold is back at the full 500, not 150.
        Assert.Equal(new[] { 1001 }, Data.aiBuilds);
        Assert.Equal(500, Data.aiGold);
        Assert.Contains("PLAY_AI_MODE", Firebase.Analytics.FirebaseAnalytics.Events);

        Do("wait 0.3");
        Assert.Equal("main_game", Engine.ActiveScene);
        // The bought item still counts in the match, giving the same 84 attack as in the shop.
        Assert.Equal(84f, Get<Character>("Player").FinalParams.ad);
    }

    [Fact]
    public void AWatchedAdGivesTenPercentStatsAndAThousandRpOnAWinWhileSkippingGivesNeither()
    {
        Start();
        // Loading a rewarded ad makes Start offer the bonus popup.
        Advertising.LoadRewardedAd();
        Do("click PlayAIButton", "wait 0.1", "click StartButton");
        Assert.True(Shown("BonusPopup/WatchAdButton"));
        Do("click WatchAdButton", "wait 3");
        // Watching gives 10%: 69 × 1.1 = 75.9. A win then gives rp in 1400..1799, which is 1000
        // above the 400..799 a win gives without the ad.
        Assert.Equal(75.9f, Get<Character>("Player").FinalParams.ad, 3);
        Kill("Enemy");
        Do("wait 0.1");
        Assert.InRange(Data.rp, 1400, 1799);

        Start();
        Advertising.LoadRewardedAd();
        Do("click PlayAIButton", "wait 0.1", "click StartButton", "click NoThanksButton", "wait 3");
        // Showing an ad after skipping gives no stat bonus.
        Advertising.ShowRewardedAd();
        Assert.Equal(69f, Get<Character>("Player").FinalParams.ad);
        Kill("Enemy");
        Do("wait 0.1");
        Assert.InRange(Data.rp, 400, 799);
    }
}
