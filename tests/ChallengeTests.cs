using System.Linq;
using Player;
using UnityEngine;
using Xunit;

/// <summary>
/// A challenge in sc_Challenge: entered from the menu's picker or straight, played by tapping groups,
/// settled once by grade.
/// </summary>
public class ChallengeTests
{
    /// <summary>
    /// Taps groups of the bubble types given (ID = type + 1) until _upTo of each are cleared; with
    /// none, a group of a type taking no part, to let the others fall together.
    /// </summary>
    static void Clear(int _upTo, params int[] _types)
    {
        NBChallengeController game = NBChallengeController.Instance;
        BubbleManager board = BubbleManager.Instance;
        for (int k = 0; k < 60 && _types.Any(t => game.currentClearBubbleCount[t] < _upTo); k++)
        {
            BubbleUnit group = board.bubbleList.Where(b => board.GetLinkBubble(b).Count >= BBubble.CleanLinks)
                .OrderBy(b => _types.Contains(b.ID - 1) ? 0 : 1)
                .FirstOrDefault(b => _types.Contains(b.ID - 1) && game.currentClearBubbleCount[b.ID - 1] < _upTo || game.currentClearBubbleCount[b.ID - 1] < 0);
            if (group != null)
                EngineHost.Tap(group.gameObject);
            Play.Do("wait 0.5");
        }
    }

    [Fact]
    public void PickerChallengeToGradeThreePaysOnce()
    {
        Play.Start("MainScene", "NBCoin=i:500\n");
        Play.Do("wait 1", "click ChallengeGame", "wait 1", "click Challenge1", "wait 8");
        Assert.Contains("NBCoin=i:400", Game.Prefs());
        string screen = Game.Screen();
        Assert.Contains("-- sc_Challenge", screen);
        Assert.Contains("timeTxt: 58", screen);
        Assert.Contains("targetTxt: 1: 0/5 | 3: 0/5\n", screen);

        Clear(15, 0, 2);
        Assert.Contains("targetTxt: 1: 17/15 | 3: 15/15", Game.Screen());
        Play.Do("wait 3");
        screen = Game.Screen();
        Assert.Contains("gradeTxt: Grade 3", screen);
        Assert.Contains("coinTxt: +1000", screen);
        Assert.DoesNotContain("Time is up!", screen);
        Assert.Contains("NBCoin=i:1400", Game.Prefs());
        // Settled: the countdown stopped, and a pause and resume over the result pays nothing more.
        Play.Do("click Pause", "click Resume", "wait 60");
        Assert.Contains("NBCoin=i:1400", Game.Prefs());
    }

    [Fact]
    public void TimeOutWithNothingClearedPays500AndShowsFailed()
    {
        Play.Start("sc_Challenge");
        Play.Do("wait 70");
        string screen = Game.Screen();
        Assert.Contains("timeTxt: 0", screen);
        Assert.Contains("Time is up!", screen);
        Assert.DoesNotContain("gradeTxt", screen);
        Assert.Contains("NBCoin=i:500", Game.Prefs());
        Play.Do("wait 5");
        Assert.Contains("NBCoin=i:500", Game.Prefs());
    }

    /// <summary>
    /// At time 0 a part done pays rewardCoin[grade - 1] (600;800;1000): under half of the six phases
    /// is grade 1, half or more grade 2.
    /// </summary>
    [Theory]
    [InlineData(5, new[] { 0 }, 1, 600)]
    [InlineData(10, new[] { 0, 2 }, 2, 800)]
    public void TimeOutWithPhasesDonePaysByGrade(int _cleared, int[] _types, int _grade, int _coin)
    {
        Play.Start("sc_Challenge");
        Play.Do("wait 8");
        Clear(_cleared, _types);
        Play.Do("wait 60");
        string screen = Game.Screen();
        Assert.Contains("gradeTxt: Grade " + _grade, screen);
        Assert.Contains("coinTxt: +" + _coin, screen);
        Assert.Contains("NBCoin=i:" + _coin + "\n", Game.Prefs());
    }

    /// <summary>
    /// Targets (15 + 15) above maxBubbleCount (20): the queue grows by 20% of it, and all of it comes.
    /// </summary>
    [Fact]
    public void QueueLongerThanMaxBubbleCountAllComes()
    {
        Play.Start("sc_Challenge", null, s => Play.EditData(s, "Challenge_1.txt", t => t.Replace("maxBubbleCount=80", "maxBubbleCount=20")));
        Play.Do("wait 8");
        Assert.Equal(34, BubbleManager.Instance.BubbleCount);
    }

    [Fact]
    public void PauseStopsTheCountdownUntilResumed()
    {
        Play.Start("sc_Challenge");
        Play.Do("wait 8", "click Pause", "wait 5");
        Assert.NotNull(Game.Find("Resume"));
        Assert.Contains("timeTxt: 58", Game.Screen());
        Play.Do("click Resume", "wait 2");
        Assert.Null(Game.Find("Resume"));
        Assert.Contains("timeTxt: 56", Game.Screen());
    }
}
