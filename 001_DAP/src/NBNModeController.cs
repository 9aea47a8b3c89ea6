/*
 * Runs a score-target level. A coroutine resets state, reads the time and skill charges of the
 * saved level, shows the start UI and fills the board before it switches to gaming. FixedUpdate
 * counts the time down and ends the level at zero; gameSuccess, which the CurrentScore setter
 * keeps up to date, then picks the reward path or the failure path. The game state and the reward
 * coin counts are static fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NBNModeController : MonoBehaviour
{
    public enum NBGameState
    {
        gsPause,
        gsGaming,
        gsFinish
    }

    public static NBGameState GameState;
    public static NBSaving SAVING;
    public static BDLevel LEVEL;
    public static BDTip TIP;
    public static BDBubbleAdd BBADDER;
    public static BDInput INPUT;
    public static int BonusRewardCoin;
    public static int ScoreRewardCoin;
    public static int TotalRewardCoin;
    public static NBNModeController Instance;
    /// <summary>
    /// Falls back to BILevelInfo.Empty when there is no save or no entry for the saved level
    /// number.
    /// </summary>
    public static BILevelInfo NowLevel
    {
        get
        {
            if (SAVING == null)
                return BILevelInfo.Empty;
            else
            {
                BILevelInfo result = LEVEL[SAVING.Level.ToString()];
                if (result == null)
                {
                    result = BILevelInfo.Empty;
                }
                return result;
            }

        }
    }
    /// <summary>
    /// The score needed within this level is its total minus the previous level's: 1200 after 800
    /// gives 400; with no previous entry it is the level's own score.
    /// </summary>
    public static int NowLevelTargetScore
    {
        get
        {
            BILevelInfo level = NowLevel;
            if (level == null)
                return 9999;
            BILevelInfo LastLevel = LEVEL[(level.id - 1).ToString()];
            if (LastLevel == null)
                return level.score;
            return level.score - LastLevel.score;
        }
    }

    private int currentScore = 0;
    private bool gameSuccess = false;
    private int CurrentScore
    {
        get
        {
            return currentScore;
        }
        set
        {
            currentScore = value;
            // Success needs the level score to be reached and to be above 0: at a target of 1000,
            // a score of 1000 succeeds, and a target of 0 never does; while paused, the flag keeps
            // its old value.
            if (GameState != NBGameState.gsPause)
                gameSuccess = (currentScore < NowLevel.score ? false : NowLevel.score > 0);
        }
    }
    private int skillCount = 0;
    public int SkillCount { get { return skillCount; } }
    public bool SkillUse()
    {
        if (skillCount < 1)
            return false;
        skillCount -= 1;
        // Adds three quarters of the shortfall from 90 bubbles: 50 on the board gives 40 × 0.75 =
        // 30.
        float addCount = (90 - BubbleManager.Instance.bubbleList.Count) * 0.75f;
        BubbleManager.Instance.AddBubble((int)addCount);
        return true;
    }
    private float levelTime;
    public float LevelTime
    {
        get
        {
            return levelTime;
        }

        set
        {
            levelTime = value;
        }
    }
    public Transform BubbleAddPos;
    public static Vector3 BubbleBornPos
    {
        get
        {
            return new Vector3(Random.Range(-220, 220),
                BD.Instance.BubbleAddPos == null ? 250 : BD.Instance.BubbleAddPos.position.y,
                0);
        }
    }

    GameUIBox gameBox;
    public bool didWatchedAd = false;

    private void Awake()
    {
        if (Instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        else
        {
            Instance = this;
        }

        // Save, level and tip data come from GameData when it exists, else from children; the
        // bubble adder and input always come from children.
        if (GameData.Instacne != null)
        {
            SAVING = GameData.SaveData;
            LEVEL = GameData.LevelData;
            TIP = GameData.Tip;
        }
        else
        {
            Debug.LogError("游戏数据控制器丢失");
            SAVING = GetComponentInChildren<NBSaving>();
            LEVEL = GetComponentInChildren<BDLevel>();
            TIP = GetComponentInChildren<BDTip>();
        }
        BBADDER = GetComponentInChildren<BDBubbleAdd>();
        INPUT = GetComponentInChildren<BDInput>();
        gameBox = UIManager.Instance.gameUIBox.GetComponent<GameUIBox>();
        if (gameBox == null)
        {
            Debug.LogError("无法获取游戏中UI");
        }
    }

    private void Start()
    {
        LevelStart();
    }

    private void Update()
    {

    }

    private void FixedUpdate()
    {
        if (GameState == NBGameState.gsGaming)
        {
            LevelTime -= Time.fixedDeltaTime;
            if (LevelTime <= 0)
            {
                LevelTime = 0;
                LevelEnd();
            }
        }
    }

    public void LevelStart()
    {
        StartCoroutine(ConroutineStartLevel());
    }

    public void LevelPause()
    {
        GameState = NBGameState.gsPause;
    }

    void LevelPass()
    {
        gameBox.LevelPass();

    }

    public void LevelEnd()
    {
        GameState = NBGameState.gsFinish;
        if (gameSuccess)
            LevelSuccess();
        else
            LevelFailed();
    }

    public void LevelSettle()
    {
        LevelPause();
        UIManager.Instance.ShowBox(UIBoxType.GameSuccessBox);
    }

    private void LevelSuccess()
    {
        SAVING.Score = CurrentScore;

        // Uses integer division: a target of 1000 and a score of 1250 give 20 + 25 = 45 coins.
        ScoreRewardCoin = NowLevel.score / 50;
        BonusRewardCoin = (CurrentScore - NowLevel.score) / 10;
        TotalRewardCoin = ScoreRewardCoin + BonusRewardCoin;
        SAVING.Coin += TotalRewardCoin;

        LevelSettle();
    }
    private void LevelFailed()
    {
        ICMusicPlayer.Stop();
        UIManager.Instance.ShowBox(UIBoxType.GameEndBox);
        SAVING.Save();
    }

    public void ExcitaionReward()
    {
        // Offers half the level time and half the shortfall from 90 bubbles: 60 seconds and 50
        // bubbles give 30 and 20.
        FailedExcitation.WatchADExcitation(NowLevel.time * 0.5f, (int)((90 - BubbleManager.Instance.bubbleList.Count) * 0.5f));
        didWatchedAd = true;
    }

    IEnumerator ConroutineStartLevel()
    {
        // ResetGame sets gsFinish, so the countdown stays idle until the end of this coroutine.
        ResetGame();
        yield return new WaitForSeconds(0.05f);

        levelTime = NowLevel.time;
        skillCount = NowLevel.skill;

        BubbleManager.Instance.CleanGame();
        // A board that is still cleaning gets one frame's wait; the refresh below is polled every
        // frame until it ends.
        if (BubbleManager.Instance.IsCleaning)
            yield return new WaitForSeconds(0);
        UIManager.Instance.ShowBox(UIBoxType.GameStart);

        yield return new WaitForSeconds(1.51f);
        yield return new WaitForSeconds(0.5f);

        UIManager.Instance.ShowBox(UIBoxType.GameBox);
        INPUT.Init();

        if (BBADDER != null)
            BBADDER.Reset(NowLevel.d, NowLevel.n);
        yield return new WaitForSeconds(0.1f);
        BubbleManager.Instance.InitGame();
        while (BubbleManager.Instance.isFreshing)
        {
            yield return new WaitForSeconds(0);
        }
        GameState = NBGameState.gsGaming;
        // ResetGame does not clear currentScore, so a score already above this level's target
        // shows the pass UI at once.
        if (CurrentScore > NowLevel.score)
        {
            LevelPass();
        }
    }

    /// <summary>
    /// Clears the timer, the skill charges, the success and ad flags and the reward coins, and
    /// hides the in-game UI box; the score is kept.
    /// </summary>
    private void ResetGame()
    {
        GameState = NBGameState.gsFinish;
        UIManager.Instance.HideBox(UIBoxType.GameUIBox);
        levelTime = 0;
        skillCount = 0;
        gameSuccess = false;
        didWatchedAd = false;
        ScoreRewardCoin = 0;
        BonusRewardCoin = 0;
        TotalRewardCoin = 0;
    }
}
