/*
 * Drives whole matches through the TestGame helpers: Do runs scripted clicks, key holds, drags and
 * waits, Find and Get reach scene objects by path, and Capture collects log output such as sound
 * and hud lines. The tests follow a match from the loading transition and countdown through
 * movement, shooting and the computer's behaviour. They then check the end of a match (rewards,
 * saving and the popup), pausing, the two-player mode, a match left early, the death clip, a
 * missing model and shop items. Each begins with Start so it runs from the main menu.
 */
using System.Collections.Generic;
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class MatchJobTests
{
    static float X(string name)
    {
        return Find(name).transform.position.x;
    }

    [Fact]
    public void TheTransitionDrawsRisingProgressThenLoadsTheCachedScene()
    {
        Start();
        // The transition reads the scene to load from this static field.
        SceneTransition.CachhingLoadingSceneName = "main_game_pvp";
        SceneManager.LoadScene("scene_transition");
        var fills = new List<float>();
        // Up to ten frames, stopping once the target scene is active; the bar is sampled only
        // while the transition scene still shows.
        for (int i = 0; i < 10 && Engine.ActiveScene != "main_game_pvp"; i++)
        {
            Engine.Frame();
            if (Engine.ActiveScene == "scene_transition")
            {
                fills.Add(Get<Image>("Loader/Progress").fillAmount);
            }
        }
        Assert.Equal("main_game_pvp", Engine.ActiveScene);
        // Progress never goes back, and at least one sample falls strictly between empty and full.
        Assert.Equal(fills.OrderBy(f => f), fills);
        Assert.Contains(fills, f => f > 0f && f < 1f);

        SceneTransition.CachhingLoadingSceneName = null;
        new GameObject("Harness").AddComponent<TestSceneTransition>();
        // With no name cached, the component sets main_game as the scene to load.
        Assert.Equal("main_game", SceneTransition.CachhingLoadingSceneName);
    }

    [Fact]
    public void AfterTheCountdownThePlayerMovesShootsHitsAndFlashes()
    {
        Start();
        Do("click PlayAIButton", "wait 0.1", "click StartButton", "wait 1", "key A 0.5");
        // Still inside the countdown, so holding A has not moved the player.
        Assert.Equal(0f, X("Player"));
        Do("wait 2");
        // Stops the enemy's coroutines so it stays out of the way of the player's movement checks.
        Get<EnemyController>("Enemy").StopAllCoroutines();

        Do("key A 1");
        // Speed 4.2 for one second moves about 4.2 left, hence the range of -4.3 to -3.9.
        Assert.InRange(X("Player"), -4.3f, -3.9f);
        Do("drag PlayerInput/Joystick 1 0.5");
        Assert.InRange(X("Player"), -2.3f, -1.8f);
        Do("key D 3");
        // Three seconds right from about -2 would pass 10, but the upper bound is 6.9 plus one 30
        // fps frame of travel, so the player is held near 6.9.
        Assert.InRange(X("Player"), 6.8f, 6.9f + 4.2f / 30f);

        Get<SkillArrow>("Player/Arrow").autoRotate = false;
        Find("Player/Arrow").transform.localRotation = Quaternion.identity;
        // With the arrow at identity and the enemy 5 units ahead in z on the player's x, the shot
        // flies straight at it.
        Find("Enemy").transform.position = new Vector3(X("Player"), 0f, 5f);
        var output = Capture(() => Do("key K 0.1"));
        Assert.Contains("[sound] shoot", output);
        // The cooldown overlay is still at least half full right after the shot.
        Assert.InRange(Get<Image>("ShootButton/Cooldown").fillAmount, 0.5f, 1f);
        output = Capture(() => Do("wait 1.2"));
        // The hud shows 53, which is 69 × 100/130 = 53.08 rounded; hp is 180 less the unrounded
        // value.
        Assert.Contains("[hud] Enemy - 53", output);
        Assert.Equal(180f - 69f * 100f / 130f, Get<Health>("Enemy").HpValue.Value, 2);
        // The health bar's fill is hp over the 180 maximum.
        Assert.Equal(Get<Health>("Enemy").HpValue.Value / 180f, Get<Image>("EnemyHealth").fillAmount, 3);

        Do("key A 0.1", "wait 0.1");
        float before = X("Player");
        Do("key L 0.1");
        // Flash moves exactly 3 units in the facing direction, left after the A tap, and starts
        // its cooldown.
        Assert.Equal(3f, before - X("Player"), 3);
        Assert.True(Get<FlashSkill>("Player").currentCountDownTime > 0f);
    }

    [Fact]
    public void TheComputerWandersAndShootsOnceTheMatchRuns()
    {
        Start();
        Do("click PlayAIButton", "wait 0.1", "click StartButton", "wait 0.5");
        // The behaviour tree stays off during the countdown and is on after it.
        Assert.False(Get<BehaviorDesigner.Runtime.BehaviorTree>("Enemy").enabled);
        Do("wait 2");
        Assert.True(Get<BehaviorDesigner.Runtime.BehaviorTree>("Enemy").enabled);
        // At rank 0 flash cooldown is 11; the next test sees 10 at rank 6.
        Assert.Equal(11f, Get<FlashSkill>("Enemy").maxCooldownTime);

        string output = Capture(() => Do("wait 6"));
        Assert.NotEqual(0f, X("Enemy"));
        Assert.Contains("Attack case", output);
        Assert.Contains("[sound] shoot", output);
    }

    [Fact]
    public void FromRankLevelSixTheComputerDodgesAShotWithFlash()
    {
        Start();
        Data.aiRankLevel = 6;
        StartAiMatch();
        Assert.Equal(10f, Get<FlashSkill>("Enemy").maxCooldownTime);
        Get<SkillArrow>("Player/Arrow").autoRotate = false;
        Find("Player/Arrow").transform.localRotation = Quaternion.identity;

        // Up to 900 frames: whenever the enemy stands still and the player can shoot, the player
        // is put on the enemy's x at z -5 and fires, until the enemy has used flash.
        for (int i = 0; i < 900 && Get<FlashSkill>("Enemy").Available(); i++)
        {
            bool standing = !Get<CharacterMove>("Enemy").IsMovedLastFrame && !Get<CharacterShooter>("Enemy").Shooting;
            if (standing && Get<CharacterShooter>("Player").Available())
            {
                Find("Player").transform.position = new Vector3(X("Enemy"), 0f, -5f);
                Engine.PressKey(KeyCode.K);
            }
            Engine.Frame();
            // Released each frame so every press is a fresh tap.
            Engine.ReleaseKey(KeyCode.K);
        }
        Assert.False(Get<FlashSkill>("Enemy").Available());
    }

    [Fact]
    public void AWinEndsTheMatchOncePaysPlacesSavesAndShowsThePopupAfterTwoSeconds()
    {
        Start();
        StartAiMatch();
        // The Player dies 0.1 s after the Enemy, and the one-win totals below show that the second
        // death does not end the match again.
        Kill("Enemy");
        Do("wait 0.1");
        Kill("Player");
        int gold = Data.aiGold - 500;
        int rp = Data.rp;
        Assert.InRange(gold, 100, 139);
        Assert.InRange(rp, 400, 799);
        Assert.Equal(1, Data.aiRankLevel);
        // The save is written as JSON text to save.bin under persistentDataPath.
        Assert.Contains("\"aiRankLevel\":1", System.IO.File.ReadAllText(Application.persistentDataPath + "/save.bin"));
        Assert.Contains("PLAYER_WIN LEVEL=1", FirebaseAnalytics.Events);
        // The popup waits two seconds before showing.
        Assert.False(Shown("EndPopup"));

        string output = Capture(() => Do("wait 2"));
        Assert.Contains("[sound] victory", output);
        Assert.True(Shown("WinTitle") && !Shown("DefeatTitle") && Shown("NextLevelButton") && !Shown("RetryButton"));
        Assert.Equal(gold.ToString(), TextOf("EndPopup/Gold"));
        Assert.Equal(rp.ToString(), TextOf("EndPopup/RP"));

        Do("click ShareButton", "wait 0.1");
        // Completing the share adds 500 rp, reflected both in Data and in the popup.
        Find("GameController").GetComponent<GameplayEnd>().OneStepSharing();
        Do("wait 0.1");
        Assert.Equal(rp + 500, Data.rp);
        Assert.Equal((rp + 500).ToString(), TextOf("EndPopup/RP"));
        Assert.Equal(2, EasyMobile.Sharing.Requests.Count);

        Do("click NextLevelButton", "wait 1");
        Assert.Equal("main_menu", Engine.ActiveScene);
        Assert.True(Shown("AiPreStartPanel/StartButton"));
    }

    [Fact]
    public void ALossPaysLessCountsAFailAndRetryReopensThePreMatchPanel()
    {
        Start();
        StartAiMatch();
        Kill("Player");
        Do("wait 2.1");
        // A loss pays 40 to 59 gold and 100 to 299 rp, keeps rank 0 and counts one consecutive
        // fail.
        Assert.InRange(Data.aiGold - 500, 40, 59);
        Assert.InRange(Data.rp, 100, 299);
        Assert.Equal(0, Data.aiRankLevel);
        Assert.Equal(1, Data.continiousFail);
        Assert.True(Shown("DefeatTitle") && Shown("RetryButton") && !Shown("NextLevelButton"));

        Do("click RetryButton", "wait 1");
        Assert.True(Shown("AiPreStartPanel/StartButton"));
    }

    [Fact]
    public void PauseStopsTimeContinueResumesAndMenuLeaves()
    {
        Start();
        StartAiMatch();
        Do("click PauseButton");
        // Pause sets timeScale to 0, so held keys move nothing and the enemy stays put.
        Assert.Equal(0f, Time.timeScale);
        float player = X("Player");
        float enemy = X("Enemy");
        Do("key A 1");
        Assert.Equal(player, X("Player"));
        Assert.Equal(enemy, X("Enemy"));

        Do("click ContinueButton", "key A 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(X("Player") < player);

        Do("click PauseButton", "click PausePopup/MenuButton", "wait 1");
        Assert.Equal("main_menu", Engine.ActiveScene);
        // Leaving for the menu restores timeScale to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ATwoPlayerMatchEndsOnEitherDeathPaysRpAndShowsTheWinner()
    {
        Start();
        Do("click PvPButton", "wait 3");
        // The second player starts with 250 max hp.
        Assert.Equal(250f, Get<Health>("Player2").MaxHpValue.Value);
        Do("click Player2Input/ShootButton", "wait 0.5");
        Assert.True(Get<CharacterShooter>("Player2").currentCountDownTime > 0f);
        // Shooting with Player2's button starts only Player2's cooldown.
        Assert.True(Get<CharacterShooter>("Player1").Available());

        Kill("Player2");
        Do("wait 2.1");
        // A two-player win pays 100 to 199 rp.
        Assert.InRange(Data.rp, 100, 199);
        Assert.Equal(Data.rp.ToString(), TextOf("EndPopup/RP"));
        Assert.True(Shown("Player1Win") && Shown("Player2Defeat") && !Shown("Player1Defeat") && !Shown("Player2Win"));

        Do("click RetryButton", "wait 0.1");
        Assert.Equal("main_game_pvp", Engine.ActiveScene);
    }

    [Fact]
    public void ALeftMatchPaysNothingWhenTheNextMatchEnds()
    {
        Start();
        StartAiMatch();
        // After a match is left through the pause menu and a new one is won, the popup rp equals
        // all of Data.rp, so the left match paid nothing and nothing logged ERROR.
        Do("click PauseButton", "click PausePopup/MenuButton", "wait 1");
        StartAiMatch();
        string output = Capture(() => { Kill("Enemy"); Do("wait 2.1"); });

        Assert.DoesNotContain("ERROR", output);
        Assert.Equal(Data.rp.ToString(), TextOf("EndPopup/RP"));
        Assert.Equal(1, Data.aiRankLevel);

        // Same check in two-player mode: leave one match, finish the next, and the popup shows
        // only the rp this kill added.
        Do("click MenuButton", "wait 1", "click PvPButton", "wait 3", "click PauseButton", "click PausePopup/MenuButton",
            "wait 1", "click PvPButton", "wait 3");
        int before = Data.rp;
        output = Capture(() => { Kill("Player1"); Do("wait 2.1"); });
        Assert.DoesNotContain("ERROR", output);
        Assert.Equal((Data.rp - before).ToString(), TextOf("EndPopup/RP"));
    }

    [Fact]
    public void OnlyADyingCharacterPlaysTheDeathClip()
    {
        Start();
        Do("click PlayAIButton", "wait 0.1", "click StartButton");
        // For 30 frames through the countdown no death clip plays; the model is looked up only
        // once main_game is active.
        for (int i = 0; i < 30; i++)
        {
            Engine.Frame();
            var model = Engine.ActiveScene == "main_game" ? Find("Player").GetComponentInChildren<Animation>() : null;
            Assert.False(model != null && model.IsPlaying("Death"));
        }
        Kill("Player");
        Assert.True(Find("Player").GetComponentInChildren<Animation>().IsPlaying("Death"));
    }

    [Fact]
    public void AFighterRunsItsFramesBeforeItsModelIsThere()
    {
        Start();
        StartAiMatch();
        // Destroys the model's child; movement must still run with no ERROR output.
        Object.Destroy(Find("Player/Model").transform.GetChild(0).gameObject);
        string output = Capture(() => Do("key A 0.2", "wait 0.2"));

        Assert.DoesNotContain("ERROR", output);
        Assert.True(X("Player") < 0f);
    }

    [Fact]
    public void BootsMoveFasterAndCooldownItemsShootSooner()
    {
        Start();
        Data.aiGold = 1600;
        StartAiMatch("click ShopItem(Clone) 3", "click BuyButton", "click ShopItem(Clone) 11", "click BuyButton");

        // The shop item at 3 scales speed by 375/350 and the one at 11 cuts shoot cooldown by 15%;
        // the enemy keeps the base 4.2.
        Assert.Equal(4.2f * 375f / 350f, Get<CharacterMove>("Player").Speed, 3);
        Assert.Equal(1.5f * 0.85f, Get<CharacterShooter>("Player").defaultCountDownTime, 3);
        Assert.Equal(4.2f, Get<CharacterMove>("Enemy").Speed, 3);
    }
}
