/*
 * Drives the character info screen through typed console commands against a started game. It
 * covers stat upgrades paid in rp, the rp counter, skin unlocking and selection, and how the
 * chosen skin changes the player in a match. Each test calls Start, which resets the engine, the
 * save folder and the seed before the host runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class ProgressJobTests
{
    [Fact]
    public void UpgradesCostMoreEachLevelNeedTheRpAndTheCounterCountsDown()
    {
        Start();
        Data.rp = 3500;
        // The first upgrade costs 1000 (3500 → 2500) and the next is quoted at 2000. Each level
        // adds 2% and fills 1/20 of the bar.
        Do("click CharacterInfoButton", "wait 0.1", "click Damage/UpgradeButton");
        Assert.Equal(2500, Data.rp);
        Assert.Equal("Cost : 2000", TextOf("Damage/Cost"));
        Assert.Equal("Bonus + 2%", TextOf("Damage/Bonus"));
        Assert.Equal(0.05f, Get<Image>("Damage/Level").fillAmount, 3);

        // The second click pays 2000, leaving 500. The third, at 3000, is refused, so the level
        // stays 2.
        Do("click Damage/UpgradeButton", "click Damage/UpgradeButton");
        Assert.Equal(500, Data.rp);
        Assert.Equal(2, Data.upgradedStats.Single().level);
        Assert.Equal("Cost : 3000", TextOf("Damage/Cost"));

        // Right after spending, the rp label is still counting between the old and new value and
        // settles within 1.1 seconds. It also follows later changes to Data.rp.
        int shown = int.Parse(TextOf("CharacterInfoPanel/RP"));
        Assert.InRange(shown, 501, 3499);
        Do("wait 1.1");
        Assert.Equal("500", TextOf("CharacterInfoPanel/RP"));
        Data.rp += 10;
        Do("wait 1.1");
        Assert.Equal("510", TextOf("CharacterInfoPanel/RP"));
    }

    [Fact]
    public void AStatStopsAtLevelTwenty()
    {
        Start();
        Data.rp = 100000;
        // At level 20 the upgrade is refused at no cost, and the bonus shows 20 × 2%.
        Data.upgradedStats.Add(new StatData { type = PlayerStat.hp, level = 20 });
        Do("click CharacterInfoButton", "wait 0.1", "click Health/UpgradeButton");

        Assert.Equal(100000, Data.rp);
        Assert.Equal(20, Data.upgradedStats.Single().level);
        Assert.Equal("MAX LEVEL", TextOf("Health/Cost"));
        Assert.Equal("Bonus + 40%", TextOf("Health/Bonus"));
    }

    [Fact]
    public void SkinsUnlockWithRpAndTheLastUnlockedChoiceIsWornWithItsBonus()
    {
        Start();
        Data.rp = 6000;
        Do("click CharacterInfoButton", "wait 0.1");
        // The starting skin is already unlocked, so no unlock button shows. Slot 1 costs 5000 of
        // the 6000.
        Assert.False(Shown("UnlockButton"));
        Do("scroll SkinScroll 1");
        Assert.Equal(3, Locks());
        Do("click UnlockButton");
        Assert.Equal(1000, Data.rp);
        Assert.Contains("1", Data.unlockedSkins);
        Assert.False(Shown("UnlockButton"));
        Assert.Equal(2, Locks());

        // Slot 2 costs more than the 1000 left, so the click changes nothing and the button stays.
        Do("scroll SkinScroll 2", "click UnlockButton");
        Assert.Equal(1000, Data.rp);
        Assert.True(Shown("UnlockButton"));
        Do("click BackButton");
        Assert.Equal("1", Data.lastSelectedSkin);
        Assert.Contains("BUY_SKINS SKINID=1", Firebase.Analytics.FirebaseAnalytics.Events);

        // Reopening the panel must not add more slot items than the four skins.
        Do("click CharacterInfoButton", "click BackButton", "click CharacterInfoButton", "wait 0.1");
        Assert.Equal(4, CommandConsole.ActiveObjects().Count(go => go.GetComponent<SkinSlotItem>() != null));

        Do("click BackButton");
        // Skin 1 puts the Knight model on the player, and its bonus gives 300 max HP in the match.
        StartAiMatch();
        Assert.Equal("Knight model(Clone)", Find("Player/Model").transform.GetChild(0).name);
        Assert.Equal(300f, Get<Health>("Player").MaxHpValue.Value);
    }

    [Fact]
    public void TheSpecialSkinSwapsTheProjectileClipsAndSounds()
    {
        Start();
        Data.unlockedSkins.Add("3");
        Data.lastSelectedSkin = "3";
        StartAiMatch();

        Assert.Equal("StarShot", Get<CharacterShooter>("Player").skillPrefab.name);
        Assert.Equal(new[] { "Throw1", "Throw2" }, Get<CharacterAnimations>("Player").attackAnims);
        Assert.Equal("ninja death", Get<Character>("Player").deathSounds.Single().name);
        Assert.Equal("Shadow Ninja shot", Get<Image>("ShotIcon").sprite.name);
        // Pressing K prints the sound line to the console, which Capture collects.
        Assert.Contains("[sound] ninja shout", Capture(() => Do("key K 0.1", "wait 0.3")));
        var star = Find("StarShot(Clone)/Star").transform;
        var before = star.rotation;
        Do("wait 0.1");
        // The thrown star spins between frames.
        Assert.NotEqual(before, star.rotation);
    }

    /// <summary>
    /// Counts lock overlays on slot clones that the console can currently match.
    /// </summary>
    static int Locks()
    {
        return CommandConsole.Matches("SkinSlot(Clone)/Locked").Count;
    }
}
