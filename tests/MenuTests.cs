/*
 * Drives the menu scenes end to end: Play.Start loads a scene with a preset save text of
 * key=type:value lines, Play.Do clicks buttons and waits, and each test checks the outcome on
 * screen and in the stored save, read raw through Game.Prefs, where string values appear
 * percent-encoded, or parsed through GameData.SaveData.
 */
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu, the shop, the bag's boxes and the level's item box, played through clicks.
/// </summary>
public class MenuTests
{
    [Fact]
    public void MenuStartsTheLevel_NewGameFromLevelOne_ClearEmptiesTheSave()
    {
        Play.Start("MainScene", "NBCoin=i:500\nNBLevelNum=i:3\n");
        Play.Do("wait 1", "click NewGame", "click Cancel", "wait 1");
        Assert.Equal("MainScene", EngineHost.ActiveScene);
        Assert.Equal(3, GameData.SaveData.Level);
        // OK resets the saved level to 1 before the level starts, so both the level shown and
        // NBLevelNum read 1.
        Play.Do("click NewGame", "click OK", "wait 8");
        Assert.Equal(BD.NBGameState.gsGaming, BD.GameState);
        Assert.Contains("uiBox/levelTxt: Level - 1", Game.Screen());
        Assert.Contains("NBLevelNum=i:1", Game.Prefs());

        // The start panel's button; with the scene loader alive the loader starts the level.
        Play.Start("MainScene", "NBCoin=i:500\nNBLevelNum=i:3\n");
        Play.Do("wait 1", "click NormalGame", "wait 8");
        Assert.Equal(BD.NBGameState.gsGaming, BD.GameState);
        Assert.Contains("uiBox/levelTxt: Level - 3", Game.Screen());

        Play.Start("MainScene", "NBCoin=i:500\nNBLevelNum=i:3\n");
        // Clean with OK wipes the save: the level goes back to 1 and the 500 coins to 0.
        Play.Do("wait 1", "click Clean", "click OK", "wait 8");
        Assert.Equal(1, GameData.SaveData.Level);
        Assert.Equal(0, GameData.SaveData.Coin);
    }

    [Fact]
    public void ChallengeIsPaidThenOpened_TooDearShowsTheTip()
    {
        Play.Start("MainScene", "NBCoin=i:150\n");
        // With 150 coins Challenge2 is out of reach: its tip shows and no coin is taken, while
        // Challenge1 below takes 100, leaving 50.
        Play.Do("wait 1", "click ChallengeGame", "wait 0.5", "click Challenge2");
        Assert.Contains("Challenge2/noMoneyTip", Game.Screen());
        Assert.Equal(150, GameData.SaveData.Coin);
        Play.Do("click Challenge1", "wait 0.5");
        Assert.Equal("sc_Challenge", EngineHost.ActiveScene);
        Assert.Contains("NBCoin=i:50", Game.Prefs());
    }

    [Fact]
    public void ShopSellsThreeForThreePrices_NotPastTheCoins()
    {
        Play.Start("MainScene", "NBCoin=i:500\n");
        // The order ends at three Bombs; 500 coins falling to 200 puts them at 100 each.
        Play.Do("wait 1", "click Shop", "wait 0.5", "click goods Bomb", "wait 0.5",
            "click Div", "click Add", "click Add", "click BuyIt", "wait 0.5");
        string screen = Game.Screen();
        Assert.Contains("You got Bomb x3", screen);
        Assert.Contains("item Bomb/countTxt: x3", screen);
        Assert.Contains("NBCoin=i:200", Game.Prefs());
        // The bag string 1=3; (Bomb is item 1) is stored percent-encoded, with = as %3D and ; as
        // %3B.
        Assert.Contains("NBBag=s:1%3D3%3B", Game.Prefs());

        // A second order of three would cost 300 against the 200 left, so the qiongBTip popup
        // appears and neither coins nor bag change.
        Play.Do("click GotIt", "wait 0.5", "click goods Bomb", "wait 0.5", "click Add", "click Add", "click BuyIt");
        Assert.Contains("qiongBTip(Clone)", Game.Screen());
        Assert.Equal(200, GameData.SaveData.Coin);
        Assert.Equal(3, GameData.SaveData.bag.GetItemCount(1));
    }

    [Fact]
    public void BoxThawedNowOpensIntoTheBag_NormalThawWaitsItsTime()
    {
        Play.Start("MainScene");
        Play.Do("wait 1", "click BoxTab", "click frezzeBubble", "wait 0.5", "click ThawNow", "wait 0.5",
            "click frezzeBubble", "click TreasureBox(Clone)", "wait 5", "click IKnow", "wait 0.5");
        Assert.Equal(1, NBGameDataController.BoxBag.Count);
        BDItem[] got = GameData.SaveData.bag.AsArry;
        Assert.Equal(new[] { 1, 2 }, got.Select(i => i.itemid));
        Assert.All(got, i => Assert.InRange(i.count, 1, 2));
        Assert.Contains("NBBag=s:" + System.Uri.EscapeDataString(GameData.SaveData.bag.ToString()) + "\n", Game.Prefs());
        Assert.Contains("NBBoxBag=s:1%2C0%2C0%3B\n", Game.Prefs());

        Button open = Game.Find("TreasureBox(Clone)").GetComponent<Button>();
        Play.Do("click frezzeBubble", "wait 0.5", "click NoThanks", "wait 1", "click frezzeBubble");
        // NoThanks declines the instant thaw, so the box's open button stays disabled until 600 s
        // have passed.
        Assert.False(open.enabled);
        Play.Do("wait 600", "click frezzeBubble");
        Assert.True(open.enabled);

        Play.Start("MainScene", "NBBoxBag=s:1,0,0;\n");      // saved boxes are kept at the start
        Play.Do("wait 1");
        Assert.Equal(1, NBGameDataController.BoxBag.Count);
    }

    [Fact]
    public void ItemBoxUsesBagItems_AnEmptyOneIsOfferedInThePausedLevel()
    {
        Play.Start("sc_Level", "NBCoin=i:500\nNBBag=s:1=2;2=2\n");
        Play.Do("wait 8");
        int[] before = BubbleManager.Instance.bubbleList.Select(b => b.ID).ToArray();
        Play.Do("click item Rainbow", "wait 0.6");
        Assert.NotEqual(before, BubbleManager.Instance.bubbleList.Take(before.Length).Select(b => b.ID));
        Play.Do("click item Bomb", "wait 0.3");
        Assert.Empty(BubbleManager.Instance.bubbleList);
        Assert.Contains("item Bomb/countTxt: x1", Game.Screen());
        Assert.Contains("NBBag=s:1%3D1%3B2%3D1%3B", Game.Prefs());

        // Clock has count 0 in the bag, so clicking it pauses the level and opens the buy panel
        // instead of using an item; CloseBuy resumes play.
        Play.Do("click item Clock", "wait 0.5");
        Assert.Equal(BD.NBGameState.gsPause, BD.GameState);
        Assert.Contains("uiBox/nameTxt: Clock", Game.Screen());
        Assert.Equal(0, GameData.SaveData.bag.GetItemCount(3));
        Play.Do("click CloseBuy", "wait 0.5");
        Assert.Equal(BD.NBGameState.gsGaming, BD.GameState);
    }
}
