/*
 * Checks the ranked ladder against the computer, covering how one match result moves Data's rank
 * level, rank points and the best-of-three and best-of-five series lists, and what a win pays.
 * EndMatch seeds those fields, reloads main_game and fixes the random seed so point changes are
 * repeatable. It then kills one character through MainGameController.CharacterDeath, so the usual
 * end-of-match path does the scoring.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestGame;

public class LadderTests
{
    public LadderTests()
    {
        Start();
    }

    /// <summary>
    /// Ends a new match against the computer from the given ladder state.
    /// </summary>
    static void EndMatch(bool win, int level, int points, bool[] series3 = null, bool[] series5 = null, int seed = 3)
    {
        Data.aiRankLevel = level;
        Data.aiRankPoint = points;
        Data.passedAiRank3 = new List<bool>(series3 ?? new bool[0]);
        Data.passedAiRank5 = new List<bool>(series5 ?? new bool[0]);
        SceneManager.LoadScene("main_game");
        Engine.Run(0.1f);
        // Seeded after the scene has loaded, so only draws made from here on, such as the point
        // change, follow the seed.
        Random.InitState(seed);
        // Killing the Enemy counts as a win; killing the Player counts as a loss.
        Get<MainGameController>("GameController").CharacterDeath(Find(win ? "Enemy" : "Player"));
    }

    [Fact]
    public void RankZeroIsAPlacementThatAWinLeavesAndPointsAlwaysReset()
    {
        EndMatch(true, 0, 50);
        // A win from level 0 places at level 1 and a loss stays at 0; points come out 0 either
        // way.
        Assert.Equal(new[] { 1, 0 }, new[] { Data.aiRankLevel, Data.aiRankPoint });
        EndMatch(false, 0, 50);
        Assert.Equal(new[] { 0, 0 }, new[] { Data.aiRankLevel, Data.aiRankPoint });
    }

    [Fact]
    public void PointsMoveWithinZeroToAHundredAndTheFirstHundredOpensASeries()
    {
        EndMatch(true, 3, 30);
        // A win from 30 lands between 70 and 89, a gain of 40 to 59.
        Assert.InRange(Data.aiRankPoint, 70, 89);
        EndMatch(false, 3, 5);
        // A loss from 5 stops at 0 rather than going negative.
        Assert.Equal(0, Data.aiRankPoint);
        // Reaching 100 opens a fresh series, so the stale entries seeded into both lists are
        // cleared and the level is unchanged.
        EndMatch(true, 3, 90, new[] { true }, new[] { false });
        Assert.Equal(100, Data.aiRankPoint);
        Assert.Empty(Data.passedAiRank3);
        Assert.Empty(Data.passedAiRank5);
        Assert.Equal(3, Data.aiRankLevel);
    }

    [Fact]
    public void ABestOfThreeSeriesPromotesOnTwoWinsAndDropsThePointsOnTwoLosses()
    {
        // At 100 a win is added to the best-of-three list instead of changing points.
        EndMatch(true, 3, 100);
        Assert.Equal(new[] { true }, Data.passedAiRank3);
        Assert.Equal(new[] { 3, 100 }, new[] { Data.aiRankLevel, Data.aiRankPoint });
        // The second win promotes to level 4 with 0 points and clears the list.
        EndMatch(true, 3, 100, new[] { false, true });
        Assert.Equal(new[] { 4, 0 }, new[] { Data.aiRankLevel, Data.aiRankPoint });
        Assert.Empty(Data.passedAiRank3);
        // The second loss keeps level 3 and drops points back to 70 to 89.
        EndMatch(false, 3, 100, new[] { false });
        Assert.Equal(3, Data.aiRankLevel);
        Assert.InRange(Data.aiRankPoint, 70, 89);
        Assert.Empty(Data.passedAiRank3);
    }

    [Fact]
    public void TierEndsAndMasterPlayABestOfFiveSeries()
    {
        // Level 5 uses the best-of-five list, and two wins leave the series open.
        EndMatch(true, 5, 100, null, new[] { true });
        Assert.Equal(new[] { true, true }, Data.passedAiRank5);
        Assert.Equal(5, Data.aiRankLevel);
        // The third win of five promotes to level 6.
        EndMatch(true, 5, 100, null, new[] { true, false, true });
        Assert.Equal(new[] { 6, 0 }, new[] { Data.aiRankLevel, Data.aiRankPoint });
        // The third loss at level 20 keeps the level and drops points to 55 to 79.
        EndMatch(false, 20, 100, null, new[] { false, false, true });
        Assert.Equal(20, Data.aiRankLevel);
        Assert.InRange(Data.aiRankPoint, 55, 79);
        EndMatch(true, 26, 100, null, new[] { true, true });
        Assert.Equal(27, Data.aiRankLevel);
    }

    [Fact]
    public void AboveTheTopRankPointsBecomeExtraLevels()
    {
        // At level 27 points past 100 become levels: 350 plus a 10 to 39 gain lands at 360 to 389,
        // read as 27 + 3 = 30, and the score is logged.
        EndMatch(true, 27, 350);
        Assert.InRange(Data.aiRankPoint, 360, 389);
        Assert.Equal(30, Data.aiRankLevel);
        Assert.Contains("CHALLENGE_SCORE SCORE=" + Data.aiRankPoint, Firebase.Analytics.FirebaseAnalytics.Events);
        EndMatch(false, 28, 3);
        // A loss at 28 with only 3 points goes negative and falls back to 27.
        Assert.True(Data.aiRankPoint < 0);
        Assert.Equal(27, Data.aiRankLevel);
    }

    [Fact]
    public void RewardsGrowWithTheGoldUpgradeAndRpWithEachRankLevel()
    {
        Data.upgradedStats.Add(new StatData { type = PlayerStat.gold, level = 5 });
        Random.InitState(9);
        // Replays the draws of seed 9: gold 100 to 139 and rp 400 to 799 each rise 2% per gold
        // upgrade level (×1.1 at 5); rp then rises 6.9% per rank level (×1.69 at 10).
        int gold = Mathf.RoundToInt(Random.Range(100, 140) * (1 + 5 * 0.02f));
        int rp = Mathf.RoundToInt(Mathf.RoundToInt(Random.Range(400, 800) * (1 + 5 * 0.02f)) * (10 * 0.069f + 1));

        EndMatch(true, 10, 0, null, null, 9);

        // 500 is the starting gold.
        Assert.Equal(500 + gold, Data.aiGold);
        Assert.Equal(rp, Data.rp);
    }
}
