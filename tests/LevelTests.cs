using System.Collections.Generic;
using DAP;
using Player;
using UnityEngine;
using Xunit;

/// <summary>
/// A normal level in sc_Level: taps, the boxes, tilt and shake, the rewarded video and the interstitial.
/// </summary>
public class LevelTests
{
    static BubbleManager Board { get { return BubbleManager.Instance; } }

    /// <summary>
    /// Taps the first group that would clear until the score is reached.
    /// </summary>
    static void TapGroups(int _score)
    {
        for (int n = 0; BD.Instance.CurrentScore < _score && n < 100; n++)
        {
            int i = Board.bubbleList.FindIndex(b => Board.GetLinkBubble(b).Count >= BBubble.CleanLinks);
            Play.Do(i < 0 ? "wait 1" : "tap bubble " + i, "wait 0.3");
        }
    }

    static void WaitForEnd()
    {
        for (int n = 0; BD.GameState != BD.NBGameState.gsFinish && n < 100; n++)
            Play.Do("wait 1");
    }

    [Fact]
    public void WonLevelSavesCoinsAndNextLevelCarriesScoreThenLostLevelPlaysAgain()
    {
        Play.Start("sc_Level");
        Play.Do("wait 6");
        TapGroups(300);
        int score = BD.Instance.CurrentScore;
        WaitForEnd();
        Play.Do("wait 6");
        int coins = 6 + (score - 300) / 10;
        Assert.Contains("scoreRewardTxt: 6\n", Game.Screen());
        Assert.Contains("RewardTx: " + coins + "\n", Game.Screen());
        Assert.Contains("NBCoin=i:" + coins + "\n", Game.Prefs());

        Play.Do("click NextLevel", "wait 8");
        Assert.Contains("levelTxt: Level - 2", Game.Screen());
        Assert.Equal(score, BD.Instance.CurrentScore);
        Assert.Contains("NBLevelScore=i:" + score + "\n", Game.Prefs());

        WaitForEnd();
        Assert.Contains("LevelScoreTx: 800", Game.Screen());
        Play.Do("click FailedPlayAgain", "wait 8");
        Assert.Equal(BD.NBGameState.gsGaming, BD.GameState);
        Assert.Equal(score, BD.Instance.CurrentScore);
        Assert.Equal(0, Game.ErrorCount);
    }

    [Fact]
    public void PairsStonesAndSpecialsOnTheBoard()
    {
        Play.Start("sc_Level");
        // Just after a drop of the bubble adder (every 3 s of play), which Fresh empties; the bubbles it
        // removes are gone at the frame's end, before the layout is laid.
        Play.Do("wait 8.7");
        Board.Fresh(new int[0], true);
        Play.Do("wait 0.02");
        // A row from the floor (eight fit) and a 4 on the first: a 3, a special, a pair of 2s, a stone, three 1s.
        Board.Fresh(new[] { 3, 21, 2, 2, 11, 1, 1, 1, 4 }, true);
        Play.Do("wait 0.1");
        BubbleUnit stone = Board.bubbleList[4];
        int hits = stone.hitCount;
        Play.Do("tap bubble 2", "tap bubble 4", "wait 0.1");
        Assert.Equal(9, Board.BubbleCount);
        Assert.Equal(hits, stone.hitCount);
        Assert.Equal(0, BD.Instance.CurrentScore);

        Play.Do("tap bubble 5", "wait 0.1");
        Assert.Equal(6, Board.BubbleCount);
        Assert.Equal(hits - 1, stone.hitCount);
        Assert.Equal(30, BD.Instance.CurrentScore);

        // The special's area reaches every bubble left but the stone, three columns off.
        Play.Do("tap bubble " + Board.bubbleList.FindIndex(b => b is SpecialBubbleUnit), "wait 0.3");
        Assert.Equal(new List<BubbleUnit> { stone }, Board.bubbleList);
        Assert.Equal(30 + 20 + 4 * 10, BD.Instance.CurrentScore);
    }

    /// <summary>
    /// 1 coin per 50 of the target left from the carried score, 1 per 10 above the target but no more
    /// than this level's points (key S adds 2000).
    /// </summary>
    [Theory]
    [InlineData(2, 410, 500, 7 + 161)]
    [InlineData(1, 900, 300, 0 + 200)]
    public void CoinsForTheTargetAndTheBonus(int _level, int _carried, int _target, int _coins)
    {
        Play.Start("sc_Level", "NBLevelNum=i:" + _level + "\nNBLevelScore=i:" + _carried + "\n");
        Play.Do("wait 6");
        Assert.Equal(_target, BD.NowLevelTargetScore);
        Play.Do("key S");
        BD.Instance.LevelTime = 0;
        Play.Do("wait 0.1");
        Assert.Contains("NBCoin=i:" + _coins + "\n", Game.Prefs());
    }

    [Fact]
    public void TiltTurnsGravityAndShakesUseSkills()
    {
        Play.Start("sc_Level");
        new GameObject("BD copy").AddComponent<BD>();   // a second BD removes itself and leaves the level's parts
        Play.Do("wait 7", "tilt 1 0 0", "wait 0.1");
        Assert.Equal(new Vector2(1000, 0), Physics2D.gravity);
        int count = Board.BubbleCount;
        Play.Do("shake", "shake");
        Assert.Equal(new Vector2(0, 18000), Physics2D.gravity);
        Assert.Equal(2, BD.Instance.SkillCount);
        Play.Do("wait 1");
        Assert.Equal(new Vector2(1000, 0), Physics2D.gravity);
        Assert.Equal(count + (int)((88 - count) * 0.75f), Board.BubbleCount);

        Play.Do("shake", "wait 1", "key G", "wait 1");
        Assert.Contains("skillCount: 0\n", Game.Screen());
        count = Board.BubbleCount;
        Play.Do("shake", "wait 1");
        Assert.Equal(count, Board.BubbleCount);
    }

    [Fact]
    public void VideoContinuesLostLevelOnce()
    {
        Play.Start("sc_Level");
        WaitForEnd();
        int count = Board.BubbleCount;
        Play.Do("click WatchAd", "wait 2");
        Assert.Equal(BD.NBGameState.gsGaming, BD.GameState);
        Assert.InRange(BD.Instance.LevelTime, 28f, 30f);
        Assert.Equal(count + (90 - count) / 2, Board.BubbleCount);

        WaitForEnd();
        Play.Do("wait 1");
        Assert.Contains("LevelScoreTx: 300", Game.Screen());
        Assert.Null(Game.Find("WatchAd"));
    }

    [Fact]
    public void WithoutLoadedVideoTheAdButtonWaits()
    {
        Play.Start("sc_Level");
        Play.Do("wait 6");
        DAPCenter.VIDEO.Loaded = false;
        BD.Instance.LevelTime = 0;
        Play.Do("wait 1");
        Assert.Contains("WatchAd/text: Loading a video...", Game.Screen());
        Assert.False(Game.Find("WatchAd").GetComponent<UnityEngine.UI.Button>().IsInteractable());
    }

    [Fact]
    public void InterstitialBeforeNextLevelPastRookieGuard()
    {
        Play.Start("sc_Level", "RookieGuard=i:2\n");
        Play.Do("wait 6", "key S");
        BD.Instance.LevelTime = 0;
        Play.Do("wait 6", "click NextLevel", "wait 0.1");
        Assert.Contains("Inter End", Game.AdLog());
        Assert.Equal(1, BD.NowLevel.id);
        Play.Do("wait 1");
        Assert.Contains("txLevelName: LEVEL 2", Game.Screen());
    }

    [Fact]
    public void PauseStopsTheTimeAndHomeGoesToTheMenu()
    {
        Play.Start("MainScene");
        Play.Do("wait 1", "click Start", "wait 8", "click Pause", "wait 0.5");
        float time = BD.Instance.LevelTime;
        Play.Do("wait 2");
        Assert.Equal(time, BD.Instance.LevelTime);
        Play.Do("click Resume", "wait 1");
        Assert.True(BD.Instance.LevelTime < time);
        Play.Do("click Pause", "wait 0.5", "click Home", "wait 1");
        Assert.Equal("MainScene", EngineHost.ActiveScene);
    }
}
