/*
 * Checks the main menu through the same helpers: what is shown at start, the save written on pause
 * and quit and read back by Restart, panel switching, rank views, gift codes, and the sound and
 * background toggles. It also checks events recorded through FirebaseAnalytics and share requests
 * through EasyMobile.Sharing. Restart brings the game up again while keeping the save, so the
 * tests can see which values persist across runs.
 */
using System.IO;
using EasyMobile;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class MenuJobTests
{
    [Fact]
    public void StartOpensTheMenuWithRankRpButtonsTogglesAndTheLoginEvent()
    {
        Start();

        Assert.Equal("main_menu", Engine.ActiveScene);
        Assert.Equal("Unranked", TextOf("RankName"));
        Assert.Equal("0", TextOf("MainMenuPanel/RP"));
        Assert.True(Shown("PlayAIButton") && Shown("PvPButton") && Shown("CharacterInfoButton") && Shown("GiftcodeButton"));
        Assert.True(Shown("SoundButton/On") && Shown("VideoButton/Off"));
        // The login event may arrive after start-up, so it is polled with Eventually.
        Assert.True(Eventually(() => FirebaseAnalytics.Events.Contains("login")));
    }

    [Fact]
    public void ANewSaveIsWrittenOnPauseAndQuitAndReadAtTheNextStart()
    {
        Start();
        Assert.Equal(500, Data.aiGold);
        // A new save begins with 500 gold and only skin 0 unlocked.
        Assert.Equal(new[] { "0" }, Data.unlockedSkins);

        Data.rp = 1234;
        // Pause writes the current values, so 1234 is in the file before any quit.
        Do("pause");
        string save = Path.Combine(Application.persistentDataPath, "save.bin");
        Assert.Contains("\"rp\":1234", File.ReadAllText(save));
        Data.rp = 99;
        Do("quit");
        Restart();

        // The value held at quit, 99, is what Restart reads and shows.
        Assert.Equal(99, Data.rp);
        Assert.Equal("99", TextOf("MainMenuPanel/RP"));
    }

    [Fact]
    public void MenuButtonsSwitchPanelsAndRateOpensTheStore()
    {
        Start();

        Do("click PlayAIButton");
        Assert.True(Shown("AiPreStartPanel/StartButton") && !Shown("PlayAIButton"));
        Do("click BackButton", "click CharacterInfoButton");
        Assert.True(Shown("CharacterInfoPanel/ShareButton") && !Shown("PlayAIButton"));
        Do("click BackButton");
        Assert.True(Shown("PlayAIButton"));
        // Rate opens the store page, seen as an open url line in the output.
        Assert.Contains("[open url] market://details?id=", Capture(() => Do("click RateButton")));
    }

    [Fact]
    public void RankViewsShowTheSavedRankPointsAndSeries()
    {
        Start();
        Data.aiRankLevel = 7;
        Data.aiRankPoint = 100;
        Data.passedAiRank3.AddRange(new[] { true, false });
        Do("click CharacterInfoButton", "wait 0.1");
        // Level 7 shows a 7% defense bonus.
        Assert.Equal("Defense + 7%", TextOf("RankBonus"));
        Do("click BackButton", "wait 0.1");

        // Level 7 is named Silver IV, and the rank sprite carries the same name.
        Assert.Equal("Silver IV", TextOf("RankName"));
        Assert.Equal("Silver IV", Get<Image>("MainMenuPanel/RankImage").sprite.name);
        Assert.Equal("<size=40>100</size>  Points", TextOf("RankPoints"));
        // At 100 points on an ordinary level the best-of-three series shows, with one won and one
        // lost slot matching the saved list, two in all.
        Assert.True(Shown("Series3") && !Shown("Series5"));
        Assert.True(Shown("Series3/Slot/Won") && Shown("Series3/Slot/Lost"));
        Assert.Equal(2, CommandConsole.Matches("Series3/Slot/Won").Count + CommandConsole.Matches("Series3/Slot/Lost").Count);
    }

    /// <summary>
    /// Levels 10 and 26 end a tier and show the best-of-five marker; 27 is the top rank and shows
    /// neither series.
    /// </summary>
    [Theory]
    [InlineData(10, true)]
    [InlineData(26, true)]
    [InlineData(27, false)]
    public void TierEndsUseTheBestOfFiveMarkerAndTheTopRankNone(int level, bool series5)
    {
        Start();
        Data.aiRankLevel = level;
        Data.aiRankPoint = 100;
        Do("click CharacterInfoButton", "click BackButton", "wait 0.1");

        Assert.Equal(series5, Shown("Series5"));
        Assert.False(Shown("Series3"));
    }

    [Fact]
    public void AGiftCodeGivesRpOncePerDeviceIgnoringCaseAndSpaces()
    {
        Start();
        Do("click GiftcodeButton");
        // Surrounding spaces and mixed case are ignored when the code is checked.
        Get<InputField>("GiftcodeInput").text = "  SofMisBest ";
        Do("click SubmitButton");
        Assert.Equal(10000, Data.rp);
        Assert.Equal("Congratulations ! you have received 10000 RP !", TextOf("RewardText"));

        // Submitting the same code again shows UsedPanel and pays nothing more.
        Do("click SubmitButton");
        Assert.True(Shown("UsedPanel"));
        Do("type GiftcodeInput nope", "click SubmitButton");
        // An unknown code shows InvalidPanel and hides UsedPanel.
        Assert.True(Shown("InvalidPanel") && !Shown("UsedPanel"));
        Do("click CloseButton");
        Assert.False(Shown("GiftcodePanel"));

        Do("quit");
        // The used mark survives a restart, so a lowercase entry is still refused and rp stays
        // 10000.
        Restart();
        Do("click GiftcodeButton", "type GiftcodeInput sofmisbest", "click SubmitButton");
        Assert.True(Shown("UsedPanel"));
        Assert.Equal(10000, Data.rp);
    }

    [Fact]
    public void TheSecondCodeIsKeptApartAndAnEmptyCodeIsInvalid()
    {
        Start();
        Do("click GiftcodeButton", "type GiftcodeInput sofmisbest", "click SubmitButton",
            "type GiftcodeInput GKHXGR", "click SubmitButton");
        Assert.True(Shown("RewardPanel"));
        // The second code is redeemed separately, adding another 10000.
        Assert.Equal(20000, Data.rp);

        // Typing with no text leaves the input empty, and an empty code counts as invalid.
        Do("type GiftcodeInput", "click SubmitButton");
        Assert.True(Shown("InvalidPanel"));
    }

    [Fact]
    public void TheSoundToggleMutesClicksAndIsKeptAcrossRuns()
    {
        Start();
        // Click sounds report the volume they play at, 1 before muting.
        Assert.Contains("[sound] click volume 1", Capture(() => Do("click PlayAIButton", "click BackButton")));
        Do("click SoundButton");
        // The sound toggle sets AudioListener.volume to 0 and swaps the On and Off icons.
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Shown("SoundButton/Off") && !Shown("SoundButton/On"));
        Assert.Contains("[sound] click volume 0", Capture(() => Do("click PlayAIButton")));

        Restart();
        // Mute is kept across Restart.
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Shown("SoundButton/Off"));
    }

    [Fact]
    public void TheBackgroundToggleShowsTheVideoAndIsKeptAcrossRuns()
    {
        Start();
        // The picture shows by default; the toggle swaps in the video and its On icon.
        Assert.True(Shown("BackgroundPicture") && !Shown("BackgroundVideo"));
        Do("click VideoButton");
        Assert.True(Shown("BackgroundVideo") && !Shown("BackgroundPicture") && Shown("VideoButton/On"));

        Restart();
        Assert.True(Shown("BackgroundVideo") && Shown("VideoButton/On"));
    }

    [Fact]
    public void ActionsReachTheAnalyticsStandIn()
    {
        Start();
        Data.rp = 1000;
        // With 1000 rp set, the damage upgrade logs the stat name and level 1, and entering
        // two-player mode logs its own event.
        Do("click CharacterInfoButton", "click Damage/UpgradeButton", "click BackButton", "click PvPButton");

        Assert.Contains("PLAYER_UPGRADE_STAT STAT_ID=damage STAT_LEVEL=1", FirebaseAnalytics.Events);
        Assert.Contains("PLAY_PVP_MODE", FirebaseAnalytics.Events);
    }

    [Fact]
    public void SharingTheCharacterReachesTheShareStandIn()
    {
        Start();
        Do("click CharacterInfoButton", "click ShareButton", "wait 0.1");

        // Sharing the character sends exactly one share request and logs its event.
        Assert.Single(Sharing.Requests);
        Assert.Contains("SHARE_SCREENSHOT_CHARACTER", FirebaseAnalytics.Events);
    }
}
