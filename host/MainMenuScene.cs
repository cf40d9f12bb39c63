using MagneticScrollView;
using UnityEngine;
using UnityEngine.UI;
using static HostBuilder;

/// <summary>
/// Builds main_menu: the menu, the gift code panel, the shop before an AI match and the character
/// info panel with stat upgrades and skins.
/// </summary>
public static class MainMenuScene
{
    public static void Build()
    {
        Add<Camera>(Child(null, "Main Camera")).gameObject.tag = "MainCamera";
        Add<AnalyticsManager>(Child(null, "AnalyticsManager"));
        Add<SoundSettingLoader>(Child(null, "SoundSettingLoader"));

        var menu = Child(null, "Menu");
        var control = Add<MainMenuSceneControl>(menu);

        var background = Child(null, "Background");
        var videoBackground = Add<VideoBackground>(background,
            "backgroundVideo", Text(background, "BackgroundVideo", "(background video)").gameObject,
            "backgroundPicture", Text(background, "BackgroundPicture", "(background picture)").gameObject);
        var videoButton = MenuButton(null, "VideoButton", null).gameObject;
        var videoSwitch = Add<VideoBackgroundButton>(videoButton, "videoBackground", videoBackground,
            "videoOn", Text(videoButton, "On", "Video on").gameObject, "videoOff", Text(videoButton, "Off", "Video off").gameObject);
        videoButton.GetComponent<Button>().onClick.AddListener(videoSwitch.Switch);
        var soundButton = MenuButton(null, "SoundButton", null).gameObject;
        var soundSwitch = Add<SoundSettingButton>(soundButton,
            "soundOn", Text(soundButton, "On", "Sound on").gameObject, "soundOff", Text(soundButton, "Off", "Sound off").gameObject);
        soundButton.GetComponent<Button>().onClick.AddListener(soundSwitch.Switch);

        var mainPanel = Child(null, "MainMenuPanel");
        var giftPanel = Child(null, "GiftcodePanel", false);
        var giftcode = Add<GifcodeOpen>(giftPanel);
        MenuButton(mainPanel, "PlayAIButton", control.StartAIMatch);
        MenuButton(mainPanel, "PvPButton", control.StartPvPMatch);
        MenuButton(mainPanel, "CharacterInfoButton", control.OpenCharacterInfo);
        MenuButton(mainPanel, "RateButton", control.OpenPlayStore);
        MenuButton(mainPanel, "GiftcodeButton", giftcode.OpenGiftcodeEnter);
        Add<PlayerRankImageView>(Image(mainPanel, "RankImage", null).gameObject, "rankConfigs", GameAssets.Ranks);
        Add<PlayerRankTextView>(Text(mainPanel, "RankName", string.Empty).gameObject, "rankConfigs", GameAssets.Ranks);
        Add<AiRankPointView>(Text(mainPanel, "RankPoints", string.Empty).gameObject);
        Add<RiotPointView>(Text(mainPanel, "RP", string.Empty).gameObject);
        var rankState = Child(mainPanel, "RankState");
        Add<AiRankStateView>(rankState, "rank3", Series(rankState, "Series3", 3), "rank5", Series(rankState, "Series5", 5));

        Set(giftcode, "giftCodeInput", Add<InputField>(Child(giftPanel, "GiftcodeInput")));
        Set(giftcode, "enterGiftCode", Text(giftPanel, "EnterPanel", "Enter a gift code").gameObject);
        var reward = Child(giftPanel, "RewardPanel");
        Set(giftcode, "rewardGiftCode", reward);
        Set(giftcode, "rewardText", Text(reward, "RewardText", string.Empty));
        Set(giftcode, "giftcodeUsed", Text(giftPanel, "UsedPanel", "This gift code has been used").gameObject);
        Set(giftcode, "invalidGiftCode", Text(giftPanel, "InvalidPanel", "Invalid gift code").gameObject);
        MenuButton(giftPanel, "SubmitButton", giftcode.ProcessGiftcodeEntered);
        MenuButton(giftPanel, "CloseButton", giftcode.Close);

        var preStart = BuildPreStart(control);
        var characterInfo = BuildCharacterInfo(control);
        Set(control, "mainMenuPanel", mainPanel);
        Set(control, "aiPreStartPanel", preStart);
        Set(control, "characterInfoPanel", characterInfo);
        Add<MainMenuSceneHelper>(menu, "mainMenu", mainPanel, "preStartAi", preStart);
    }

    private static GameObject Series(GameObject parent, string name, int matches)
    {
        var series = Child(parent, name);
        var slots = new PassSlot[matches];
        for (int i = 0; i < matches; i++)
        {
            var slot = Child(series, "Slot");
            slots[i] = Add<PassSlot>(slot, "passedGo", Text(slot, "Won", "Won").gameObject, "faildGo", Text(slot, "Lost", "Lost").gameObject);
        }
        if (matches == 3)
        {
            Add<PassAiRank3>(series, "passSlots", slots);
        }
        else
        {
            Add<PassAiRank5>(series, "passSlots", slots);
        }
        return series;
    }

    private static GameObject BuildPreStart(MainMenuSceneControl control)
    {
        var panel = Child(null, "AiPreStartPanel", false);
        var preMatch = Add<PreAIMatchControl>(panel, "itemInfoConfig", GameAssets.Items);
        Add<CanvasGroup>(panel);
        MenuButton(panel, "StartButton", preMatch.StartGame);
        var bonusPopup = Child(panel, "BonusPopup", false);
        MenuButton(bonusPopup, "WatchAdButton", preMatch.StartGameBonus);
        MenuButton(bonusPopup, "NoThanksButton", preMatch.StartGameNormal);
        MenuButton(panel, "BackButton", control.OpenMainMenu);

        var shopObject = Child(panel, "Shop");
        var shop = Add<ShopItemManager>(shopObject,
            "shopItemPrefab", GameAssets.ShopItemPrefab.GetComponent<ShopItem>(),
            "itemConfig", GameAssets.Items,
            "container", Child(shopObject, "ShopContent").transform);
        var preview = Child(shopObject, "Preview");
        var icon = Image(preview, "Icon", null);
        shop.itemPreview = Add<ShopItemPreview>(preview, "itemIcon", icon.gameObject, "itemImage", icon,
            "itemNameText", Text(preview, "Name", string.Empty), "itemValueText", Text(preview, "Price", string.Empty),
            "mainText", Text(preview, "Stats", string.Empty));
        var gold = Text(shopObject, "Gold", string.Empty);
        Add<GoldTextUpdater>(gold.gameObject, "shopItemManager", shop, "text", gold);
        shop.buildButton = MenuButton(shopObject, "BuyButton", shop.BuyCurrentSelectedItem);
        shop.getFreeDoranButton = MenuButton(shopObject, "FreeItemButton", shop.GetFreeDorans);
        var allStat = MenuButton(shopObject, "AllStatBonusButton", shop.TryGetAllStatBonus);
        Add<AllStatBonusButton>(allStat.gameObject, "shopItemManager", shop);
        var playerStats = StatTable<PlayerCharacterInfoViewTable>(shopObject, "PlayerStats", preMatch);
        Set(playerStats, "skinsConfig", GameAssets.Skins);
        Set(shop, "inventory", Inventory(shopObject, "PlayerInventory", playerStats, true));

        var enemy = Child(panel, "Enemy");
        var enemyStats = StatTable<EnemyCharacterInfoViewTable>(enemy, "EnemyStats", preMatch);
        Set(enemyStats, "damageReduceText", Text(enemyStats.gameObject, "DamageReduce", string.Empty));
        var enemyInfo = Add<EnemyInfoRandom>(enemy, "configs", GameAssets.Items, "rankConfigs", GameAssets.Ranks,
            "rankImage", Image(enemy, "EnemyRank", null), "rankText", Text(enemy, "EnemyRankName", string.Empty),
            "inventory", Inventory(enemy, "EnemyInventory", enemyStats, false));

        Set(preMatch, "shopItemManager", shop);
        Set(preMatch, "enemyInfoGenerator", enemyInfo);
        Set(preMatch, "startGameBonusPopup", bonusPopup);
        return panel;
    }

    private static T StatTable<T>(GameObject parent, string name, PreAIMatchControl preMatch) where T : CharacterInfoViewTable
    {
        var table = Child(parent, name);
        return Add<T>(table, "preAiMatchControler", preMatch,
            "adText", Text(table, "AD", string.Empty), "adPenText", Text(table, "ArmorPen", string.Empty),
            "adCritText", Text(table, "Crit", string.Empty), "adLifeStealText", Text(table, "LifeSteal", string.Empty),
            "hpText", Text(table, "HP", string.Empty), "adArmorText", Text(table, "Armor", string.Empty),
            "coolDownText", Text(table, "Cooldown", string.Empty), "moveSpeedText", Text(table, "MoveSpeed", string.Empty));
    }

    private static CharacterInventory Inventory(GameObject parent, string name, CharacterInfoViewTable table, bool sellable)
    {
        var inventoryObject = Child(parent, name);
        var slots = new CharacterItem[6];
        for (int i = 0; i < slots.Length; i++)
        {
            var slot = Child(inventoryObject, "Slot");
            slots[i] = Add<CharacterItem>(slot, "slotIndex", i, "itemImage", Add<Image>(slot));
            if (sellable)
            {
                Add<CharacterItemSelfSell>(slot);
            }
        }
        table.inventory = Add<CharacterInventory>(inventoryObject, "characterItems", slots, "infoTable", table);
        return table.inventory;
    }

    private static GameObject BuildCharacterInfo(MainMenuSceneControl control)
    {
        var panel = Child(null, "CharacterInfoPanel", false);
        var info = Add<CharacterInfoControl>(panel);
        MenuButton(panel, "ShareButton", info.OneStepSharing);
        Add<RiotPointView>(Text(panel, "RP", string.Empty).gameObject);
        MenuButton(panel, "BackButton", control.OpenMainMenu);
        var rankStat = Child(panel, "RankStat");
        Add<RankStatView>(rankStat, "ranksConfig", GameAssets.Ranks,
            "aiRankImage", Image(rankStat, "RankImage", null), "aiRankText", Text(rankStat, "RankBonus", string.Empty));

        StatRow(panel, "Damage", PlayerStat.damage);
        StatRow(panel, "Health", PlayerStat.hp);
        StatRow(panel, "Speed", PlayerStat.speed);
        StatRow(panel, "Gold", PlayerStat.gold);
        StatRow(panel, "CritDamage", PlayerStat.crit_damage);

        var skins = Child(panel, "Skins");
        var scroll = Child(skins, "SkinScroll");
        var content = Child(scroll, "SkinContent");
        var selector = Add<SkinSelector>(skins, "skinsConfig", GameAssets.Skins,
            "baseSkinSlotItem", GameAssets.SkinSlotPrefab.GetComponent<SkinSlotItem>(), "container", content.transform,
            "scrollRect", Add<MagneticScrollRect>(scroll, "content", content.transform));
        Set(selector, "unlockButton", MenuButton(skins, "UnlockButton", selector.UnlockCurrentSkin));
        return panel;
    }

    private static void StatRow(GameObject parent, string name, PlayerStat stat)
    {
        var row = Child(parent, name);
        var upgrade = Add<StatUpgrade>(row, "statMask", stat);
        Add<StatItemViewPercent>(row, "levelImage", Image(row, "Level", HostBuilder.Sprite("level bar")),
            "descriptionText", Text(row, "Bonus", string.Empty), "costText", Text(row, "Cost", string.Empty));
        MenuButton(row, "UpgradeButton", upgrade.TryUpgrade);
    }
}
