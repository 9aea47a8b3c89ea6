using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The tutorial (sc_Guide): the lesson the save names, its taps, tilts, shakes and item clicks.
/// </summary>
public class GuideTests
{
    static string Tip()
    {
        return Game.Find("tipText").GetComponent<Text>().text;
    }

    /// <summary>
    /// The bubbles the screen shows lit above the tutorial's mask.
    /// </summary>
    static int[] Lit()
    {
        string line = Game.Screen().Split('\n').First(l => l.Contains("lit above the mask:"));
        return line.Contains("bubbles") ? line.Split("bubbles ")[1].Split(", ").Select(int.Parse).ToArray() : new int[0];
    }

    [Fact]
    public void Lesson1ThroughTapsSavesGuideLevel2AndShowsTheCompleteBox()
    {
        Play.Start("sc_Guide");
        Play.Do("wait 21");
        int[] lit = Lit();
        Assert.Equal(3, lit.Length);
        Assert.Equal("Tap the shining group to pop it!", Tip());

        // A tap outside the lit group pops nothing, though that group could be popped.
        int outside = Enumerable.Range(0, 48).First(i => !lit.Contains(i)
            && BubbleManager.Instance.GetLinkBubble(BubbleManager.Instance.bubbleList[i]).Count >= 3);
        Play.Do("tap bubble " + outside, "wait 1");
        Assert.Equal(48, BubbleManager.Instance.BubbleCount);
        Assert.Equal(lit, Lit());

        // Three steps: a group of three, one of five to eight, one of ten or more.
        int[][] sizes = { new[] { 3, 3 }, new[] { 5, 8 }, new[] { 10, 40 } };
        foreach (int[] size in sizes)
        {
            lit = Lit();
            Assert.InRange(lit.Length, size[0], size[1]);
            Play.Do("tap bubble " + lit[0], "wait 10");
        }
        Assert.Contains("GuideLevel=i:2", Game.Prefs());
        Assert.Contains("Next/buttonTxt: NextGuide", Game.Screen());
        Assert.Equal(0, Game.ErrorCount);
    }

    [Fact]
    public void TheSavedLessonStartsAndLesson3RefillsOnAShakeOnlyWhenItAsks()
    {
        Play.Start("sc_Guide", "GuideLevel=i:3\n");
        Play.Do("wait 9");
        string screen = Game.Screen();
        Assert.Contains("GuideUI/guideTitle: Guide - 3", screen);
        Assert.Contains("Pop some groups first.", screen);

        Play.Do("shake", "tap bubble 0", "wait 1");
        Assert.Equal(18, BubbleManager.Instance.BubbleCount);
        Play.Do("tap bubble 0", "wait 8");
        Assert.Equal("Shake the phone to get more!", Tip());
        Play.Do("shake", "wait 1");
        Assert.Equal(50, BubbleManager.Instance.BubbleCount);
        Assert.Equal("98", Game.Find("skillCount").GetComponent<Text>().text);
    }

    [Fact]
    public void Lesson2TiltingBringsTheFirstBubblesGroupToFour()
    {
        Play.Start("sc_Guide", "GuideLevel=i:2\n");
        Play.Do("wait 13", "tilt -1 0 0", "wait 2");
        // Straight sideways the row slides as one; leaning, bubbles roll over each other.
        Assert.Equal(2, BubbleManager.Instance.GetLinkBubble(BubbleManager.Instance.bubbleList[0]).Count);
        Play.Do("tilt 1 -0.3 0", "wait 2", "tilt -1 1 0", "wait 2");
        Assert.StartsWith("Four", Tip());
        Assert.Equal(4, BubbleManager.Instance.GetLinkBubble(BubbleManager.Instance.bubbleList[0]).Count);
    }

    [Fact]
    public void Lesson4TakesTheItemsInTurnThenTheFirstLevelPlays()
    {
        Play.Start("sc_Guide", "GuideLevel=i:4\n");
        Play.Do("wait 14", "click Item2");
        Assert.Equal(1, Game.ErrorCount);
        Play.Do("click Item1", "wait 8", "click Item2", "wait 6", "click Item3", "wait 6", "click Item4", "wait 4");
        Assert.Equal(1, Game.ErrorCount);
        Assert.Contains("GuideLevel=i:5", Game.Prefs());
        Assert.Contains("Next/buttonTxt: StartGame", Game.Screen());

        Play.Do("click Next", "wait 10");
        Assert.Equal("sc_Level", EngineHost.ActiveScene);
        Assert.Equal(BD.NBGameState.gsGaming, BD.GameState);
    }
}
