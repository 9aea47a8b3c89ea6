/*
 * Checks the smaller components one by one: some tests read what a loaded scene shows, while
 * others build bare objects with Make, wire their fields by hand and step time with Play.Do waits.
 * Where a component reads its fields at start-up, the test adds it to an inactive object and
 * activates that object only after wiring, so the fields are set before start-up runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's remaining parts: walls, frame lock, music, waiters, drop, item slots, logs, popup, bars, loader.
public class PartsTests
{
    /// <summary>
    /// In Unity, adding a component to an active object runs its Awake and OnEnable at once, before
    /// the caller sets any field.
    /// </summary>
    static T Make<T>(string _name) where T : Component
    {
        return new GameObject(_name).AddComponent<T>();
    }

    [Fact]
    public void LevelShowsWallsAtScreenEdgesAndMusicPlaying()
    {
        Play.Start("sc_Level");
        Play.Do("wait 1");
        string screen = Game.Screen();
        // The side walls stand 5 outside the screen edges (245 against 240), and the top and
        // bottom walls stand 10 inside (390 against 400).
        Assert.Contains("walls: left x -245, right x 245, top y 390, bottom y -390 (screen x -240..240, y -400..400)", screen);
        Assert.Contains("music: BGM1 playing pitch 1", screen);
        string log = Game.AdLog();                               // DAPLog's list beside the ads
        Assert.Contains("new VideoAd(1)", log);
        // Clear Log empties the list, so the entry seen before is gone.
        Play.Do("click Clear Log");
        Assert.DoesNotContain("new VideoAd(1)", Game.AdLog());
        Assert.Equal(50, Application.targetFrameRate);
    }

    [Fact]
    public void RandomMusicNeverRepeatsTheTrackPlaying()
    {
        Play.Start("sc_Level");
        Play.Do("wait 1");
        List<string> tracks = new List<string> { AudioController.CurrentMusic.clipName };
        for (int i = 0; i < 12; i++)
        {
            Play.Do("key C");      // BD's key for a new random track
            tracks.Add(AudioController.CurrentMusic.clipName);
        }
        // The first track plus twelve draws makes thirteen; no draw may equal the track before it,
        // and across them exactly three tracks must appear.
        for (int i = 1; i < tracks.Count; i++)
            Assert.NotEqual(tracks[i - 1], tracks[i]);
        Assert.Equal(3, tracks.Distinct().Count());

        AudioManager.Instance.allBGM = new[] { "Only" };    // one track: it is played again
        AudioManager.Instance.PlayRandomMusic(true);
        AudioManager.Instance.PlayRandomMusic(true);
        Assert.Equal("Only", AudioController.CurrentMusic.clipName);
        AudioManager.Instance.PlayBonusMusic();
        Assert.Equal("BonusBGM", AudioController.CurrentMusic.clipName);
    }

    [Fact]
    public void MusicPausesResumesSpeedsUpAndSoundOffHoldsAcrossScenes()
    {
        Play.Start("sc_Level");
        Play.Do("wait 1");
        AudioManager.Instance.PauseMusic(0);
        Assert.True(AudioController.CurrentMusic.IsPaused);
        AudioManager.Instance.ResumeMusic(0);
        // AccelerateBGM raises the pitch to 1.2.
        AudioManager.Instance.AccelerateBGM();
        Assert.Contains("music: BGM1 playing pitch 1.2", Game.Screen());

        Play.Start("MainScene");
        // Turning sound off pauses the menu music, and it stays paused after the level loads.
        Play.Do("wait 1", "click Sound");
        Assert.Contains("music: UIMusic paused", Game.Screen());
        Play.Do("click Start", "wait 2");
        Assert.Equal("sc_Level", EngineHost.ActiveScene);
        Assert.Contains("music: UIMusic paused", Game.Screen());
    }

    [Fact]
    public void WaitersFireOnTheirInputOnly()
    {
        Play.Start("sc_Level");
        GameObject who = new GameObject("Who");
        int keys = 0, presses = 0;
        Vector3 gravity = Vector3.zero;
        BInput.WaitKey(who, KeyCode.K, () => keys++);
        BInput.WaitPress(who, () => presses++);
        BInput.WaitGyroUpdate(who, _g => gravity = _g);
        // Each waiter fires only for its own input: J leaves the K waiter at 0.
        Play.Do("key J");
        Assert.Equal(0, keys);
        Play.Do("key K", "wait 0.1");
        Assert.Equal(1, keys);
        // The tap lands on Who, the press waiter's object, and the tilt of 1 0 0 reaches the gyro
        // waiter as Vector3.right.
        Play.Do("tap Who", "tilt 1 0 0", "wait 0.02");
        Assert.Equal(1, presses);
        Assert.Equal(Vector3.right, gravity);
    }

    [Fact]
    public void DropDrawsByChances()
    {
        Play.Start("sc_Level");
        GameObject chest = new GameObject("Chest");
        // Items and chances pair by position: item 1 at chance 100, item 2 at chance 0 and id 0 at
        // 100, so only item 1 can come out.
        BDDrop drop = BDDrop.AddDrop(chest, "1=10;2=10;0=5", "100;0;100");
        for (int i = 0; i < 20; i++)
        {
            BDItem[] got = drop.Drop().AsArry;
            Assert.Single(got);                     // chance 0 and id 0 never drop
            Assert.Equal(1, got[0].itemid);
            Assert.InRange(got[0].count, 5, 12);    // 10 scaled by 0.5 to 1.3
        }
        BDDrop.RemoveDrop(chest);
        Play.Do("wait 0.02");
        Assert.Empty(chest.GetComponents<BDDrop>());
    }

    [Fact]
    public void ItemBoxLoadsSlotsFromText()
    {
        Play.Start("sc_Level");
        GameObject boxObject = new GameObject("Box");
        // The object is kept inactive until Mod_Item and StringItems are set, so the box builds
        // its slots from them when it is activated.
        boxObject.SetActive(false);
        BDUIItemBox box = boxObject.AddComponent<BDUIItemBox>();
        box.Mod_Item = Make<BDUIItem>("Slot");
        box.Mod_Item.txCount = Make<Text>("count");
        box.Mod_Item.txCount.transform.SetParent(box.Mod_Item.transform);
        box.Mod_Item.gameObject.SetActive(false);
        // Entries are id=count: id 0 gets no slot, id 2 gets a hidden one for its count of 0, and
        // ids 1 and 3 show.
        box.StringItems = "1=3;2=0;0=4;3=5";
        boxObject.SetActive(true);
        Play.Do("wait 0.2");
        Assert.Null(box[0]);
        Assert.Equal("3", box[1].txCount.text);
        Assert.False(box[2].gameObject.activeSelf);  // count 0: hidden
        Assert.Equal(100f, box[3].transform.localPosition.x);
        // Adding 4 to item 2 shows its hidden slot with a count of 4.
        box.Add(2, 4);
        Assert.True(box[2].gameObject.activeSelf);
        Assert.Equal("4", box[2].txCount.text);
        box.Clear();
        Assert.Null(box[1]);

        BDepot depot = Make<BDepot>("Depot");
        // The depot is loaded before any item is shown; depot[0] below is read from it.
        depot.Load("Data", "Depot");
        BItem item = Make<BItem>("Item");
        item.icon = Make<Image>("icon");
        item.count = Make<Text>("count");
        item.Show(new BDItem(1, 3));
        Assert.Equal("coin", item.icon.sprite.name);    // Data/Item/Currence/Icon/coin
        Assert.Equal("3", item.count.text);
        // A count of 0 hides the item instead of showing 0.
        item.Show(new BDItem(1, 0));
        Assert.False(item.gameObject.activeSelf);
        depot[0].itemIdentity = BDItemIdentity.iiMember;
        Assert.Equal("团员", depot[0].GetItemUseIdentityToString());
        depot[0].itemIdentity = BDItemIdentity.iiALL;
        Assert.Equal("所有", depot[0].GetItemUseIdentityToString());
    }

    [Fact]
    public void BubbleDataReadsRowsPastABlankLine()
    {
        // A blank line before the row of id 1, and no newline after the last row.
        Play.Start("sc_Level", null, s => Play.EditData(s, "BubbleData.csv", t => t.TrimEnd('\r', '\n').Replace("\n1,", "\n\n1,")));
        // Refresh rereads the edited file, so the blank line and the missing final newline are
        // parsed.
        BubbleData.Instance.Refresh();
        // Column 0 of a row is the bubble id and column 1 is its sprite name.
        string[] last = File.ReadAllLines(Path.Combine(new Settings().DataFolder, "Data", "BubbleData.csv")).Last().Split(',');
        Assert.Equal(last[1], BubbleData.Instance.GetSpriteName(int.Parse(last[0])));
    }

    [Fact]
    public void WaveShakesTheIconAroundItsPlace()
    {
        Play.Start("sc_Level");
        WaveEffect wave = Make<WaveEffect>("Wave");
        wave.waveIcon = new GameObject("icon").transform;
        wave.waveIcon.SetParent(wave.transform);
        wave.transform.position = new Vector3(100, 0, 0);
        wave.isStartShake = true;
        Play.Do("wait 2.7");
        // After 2.7 s of shaking, the icon stays within 15 either side of its local place, though
        // its parent sits at x 100.
        Assert.InRange(wave.waveIcon.localPosition.x, -15f, 15f);
    }

    [Fact]
    public void LogPanelShowsAddedLinesOneAtATime()
    {
        Play.Start("MainScene");
        Play.Do("wait 1.5");
        Assert.Contains("LogLine(Clone)/text: 欢迎来到泡泡乐.", Game.Screen());
        BBase.AddLog("one");
        BBase.AddLog("two");
        Play.Do("wait 0.4");
        string screen = Game.Screen();
        Assert.Contains("text: one", screen);
        // Lines come out one at a time: 0.4 s after two are added, only the first is shown.
        Assert.DoesNotContain("text: two", screen);
        BLoger log = Object.FindObjectOfType<BLoger>();
        log.ShowInfo("coins", () => 7, false);
        Assert.Contains("coins</color>:<color=#FFFFFF>7", log.txInfo.text);
    }

    [Fact]
    public void SkipPopupBarsAndBackgroundLoader()
    {
        Play.Start("MainScene");
        SkipCall skip = Make<SkipCall>("Skip");
        skip.uiBox = new GameObject("uiBox");
        skip.mask = new GameObject("mask");
        skip.Show();
        Play.Do("wait 0.4");
        // Show scales the box up to full size within 0.4 s.
        Assert.Equal(Vector3.one, skip.uiBox.transform.localScale);
        skip.OnClickCancle();
        Play.Do("wait 0.2");
        Assert.InRange(skip.uiBox.transform.localScale.x, -0.2f, 0.8f);   // scaling out
        Play.Do("wait 0.2");
        // Cancel scales the box out, then hides both the box and the mask.
        Assert.False(skip.uiBox.activeSelf || skip.mask.activeSelf);

        GameObject bars = new GameObject("Loading");
        bars.SetActive(false);
        ICWebLoading loading = bars.AddComponent<ICWebLoading>();
        loading.Left = Make<Image>("Left");
        loading.Right = Make<Image>("Right");
        loading.Loading = Make<Text>("Loading");
        loading.da = 0.01f;
        loading.v = 100;
        // da and v are set before activation so that the bars start with them.
        bars.SetActive(true);
        Play.Do("wait 2");                          // the left bar swings out and back
        Assert.True(loading.Left.transform.localPosition.x < -50);
        Play.Do("wait 2.5");                        // pinned at 0; the right bar goes out
        Assert.Equal(0f, loading.Left.transform.localPosition.x);
        Assert.True(loading.Right.transform.localPosition.x > 50);

        GameObject back = new GameObject("Back");
        back.SetActive(false);
        BDBackGround loader = back.AddComponent<BDBackGround>();
        loader.SceneName = "sc_Guide";
        loader.AutoLoad = true;
        loader.Delay = 0.5f;
        back.SetActive(true);
        // With a 0.5 s delay, nothing is loaded at 0.4 s, and the guide is there at 0.6 s.
        Play.Do("wait 0.4");
        Assert.Null(Object.FindObjectOfType<GuideController>());
        Play.Do("wait 0.2");
        Assert.NotNull(Object.FindObjectOfType<GuideController>());   // added to the menu
        Assert.Equal("MainScene", EngineHost.ActiveScene);
    }
}
