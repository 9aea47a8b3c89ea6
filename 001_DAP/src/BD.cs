/*
 * Runs one bubble level as a singleton. The static fields hold the save, level table, tips, bubble
 * adder and tilt input, which the other classes read. ConroutineStartLevel resets everything and
 * then, in a fixed order, clears the board, shows the start UI, refills the bubbles and restores
 * the carried score before play begins. Update counts the level timer down, marks the pass when
 * the score target is reached and ends the level when time runs out. LevelEnd then pays coins and
 * saves, or shows the end box. Level scores are cumulative: NextLevel stores the running score and
 * the next start restores it.
 */
using System.Collections;
using System.Collections.Generic;
using DAP;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BD : MonoBehaviour
{
    public enum NBGameState
    {
        gsPause,
        gsGaming,
        gsTimeFrezee,
        gsFinish
    }

    public static NBGameState GameState = NBGameState.gsPause;
    public static NBSaving SAVING = null; //存档
    public static BDLevel LEVEL = null;     // 关卡
    public static BDTip TIP = null;         // 提示
    public static BDBubbleAdd BBADDER = null;// 添加泡泡的发射器
    public static BDInput INPUT = null;     // 重力读取

    public static int BonusRewardCoin = 0;
    public static int ScoreRewardCoin = 0;
    public static int TotalRewardCoin = 0;

    /// <summary>
    /// Looks up the table row keyed by the saved level number as a string. It falls back to
    /// BILevelInfo.Empty (id 1, score 0) when there is no save or no such row, so it never returns
    /// null.
    /// </summary>
    public static BILevelInfo NowLevel
    {
        get
        {
            if (SAVING == null)
                return BILevelInfo.Empty;

            BILevelInfo _now = LEVEL[SAVING.Level.ToString()];
            if (_now == null)
                _now = BILevelInfo.Empty;
            return _now;
        }
    }
    /// <summary>
    /// Points needed within this level alone: this level's cumulative score minus the previous
    /// level's. For example, 5000 minus 3000 gives 2000. If there is no previous row, the full
    /// score is used.
    /// </summary>
    public static int NowLevelTargetScore
    {
        get
        {
            BILevelInfo _now = NowLevel;
            if (_now == null)
                return 9999;

            BILevelInfo _old = LEVEL[(_now.id - 1).ToString()];
            if (_old == null)
                return _now.score;

            return (_now.score - _old.score);
        }
    }
    public static BD Instance;
    public int currentScore;
    private int oldScore;
    public bool gameSuccess;
    private bool levelClear = false;
    private int skillCount = 0;
    public float levelTime;
    public int CurrentScore
    {
        get
        {
            return currentScore;
        }
        // gameSuccess is only recomputed outside gsPause, so the resets and restores done while
        // paused do not set it. A level with score 0 can never succeed here.
        set
        {
            currentScore = value;

            if (GameState != NBGameState.gsPause)
            {
                gameSuccess = (currentScore >= NowLevel.score) && NowLevel.score > 0;
            }
        }
    }
    /// <summary>
    /// Progress toward the cumulative target, clamped to 0..1; for example, 1500 of 3000 gives 0.5.
    /// </summary>
    public static float LevelScorePercent
    {
        get
        {
            return Mathf.Clamp((float)(Instance.CurrentScore) / NowLevel.score, 0.0f, 1.0f);
        }
    }
    public static float LevelLeftTimePercent
    {
        get
        {
            return Mathf.Clamp(Instance.levelTime / NowLevel.time, 0.0f, 1.0f);
        }
    }

    public int SkillCount
    {
        get { return skillCount; }
    }
    /// <summary>
    /// Spends one skill charge and adds bubbles for (88 − current bubble count) × 0.75, but never
    /// fewer than 10. With 40 bubbles this adds 36; with 80 it gives 6, which is raised to 10. It
    /// returns false without effect when no charges remain.
    /// </summary>
    public bool SkillUse()
    {
        Debug.Log(skillCount);
        if (skillCount <= 0)
        {
            return false;
        }
        else
        {
            skillCount--;
            gameBox.UpdateSkillCount(skillCount);
            var count = (88 - BubbleManager.Instance.bubbleList.Count) * 0.75f;
            if (count <= 10)
            {
                count = 10;
            }
            BubbleManager.Instance.AddBubble((int)count);
            return true;
        }
    }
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
    /// <summary>
    /// Random integer x in −220..219; y comes from BubbleAddPos, or 250 when that is unset.
    /// </summary>
    public static Vector3 BubbleBornPos
    {
        get
        {
            return new Vector3(Random.Range(-220, 220), (Instance.BubbleAddPos == null) ? 250 : Instance.BubbleAddPos.position.y, 0);
        }
    }

    public NSTip gameTip;
    public GameObject readyTip;
    public GameObject hurryTip;
    public GameObject screenMask;
    public GameObject controllMask;
    private bool isHurry = false;

    /// <summary>
    /// Takes the shared data from GameData when it exists, otherwise from child components, and
    /// always pauses the game.
    /// </summary>
    private void Awake()
    {
        // Only the first instance survives; later copies destroy their own GameObject and stop.
        if (Instance != null)
        {
            DestroyImmediate(this.gameObject);
            return;
        }
        else
            Instance = this;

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

        GameState = NBGameState.gsPause;
    }

    private GameUIBox gameBox;
    // Use this for initialization
    void Start()
    {
        gameBox = UIManager.Instance.gameUIBox.GetComponent<GameUIBox>();
        if (gameBox == null)
        {
            Debug.LogError("无法获取游戏中UI");
        }

        if (NBSceneLoader.Instance == null)
        {
            SAVING.Load();
            LevelStart();
        }

        DAPCenter.SetFaildADCount(0);
    }

    // Update is called once per frame
    void Update()
    {
        if (GameState == NBGameState.gsGaming)
        {
            if (gameSuccess)
            {
                LevelPass();
            }

            LevelTime -= Time.deltaTime;
            // The hurry warning fires once per level, when under 25% of the time is left and the
            // target is not yet met. It pauses music, plays the cue and after 1.5 s resumes it
            // faster.
            if (LevelLeftTimePercent < 0.25f && (isHurry == false) && gameSuccess == false)
            {
                hurryTip.SetActive(true);
                isHurry = true;
                AudioManager.Instance.PauseMusic(1);
                AudioManager.Instance.Play("Hurry");

                Invoke("ResumeAndAccMusic", 1.5f);
            }

            if (LevelTime <= 0)
            {
                LevelTime = 0;
                LevelEnd();
            }
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            CurrentScore += 2000;
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            AudioManager.Instance.PlayRandomMusic(true, 1);
        }
    }

    void ResumeAndAccMusic()
    {
        AudioManager.Instance.ResumeMusic(0);
        AudioManager.Instance.AccelerateBGM();
    }

    public void LevelStart()
    {
        AudioManager.Instance.PlayRandomMusic(true, 1);
        StartCoroutine(ConroutineStartLevel());
    }

    /// <summary>
    /// Stores the running score and the next level number before saving, so the next start restores
    /// that score.
    /// </summary>
    public void NextLevel()
    {
        SAVING.Score = CurrentScore;
        SAVING.Level++;        
        SAVING.Save();
        LevelStart();
    }

    public void LevelPause()
    {
        GameState = NBGameState.gsPause;
    }

    /// <summary>
    /// levelClear makes this run once per level; it shows the pass UI and bonus music but does not
    /// stop play.
    /// </summary>
    private void LevelPass()
    {
        if (levelClear == true) return;
        gameSuccess = true;
        levelClear = true;
        gameBox.LevelPass();
        AudioManager.Instance.PlayBonusMusic();
    }

    /// <summary>
    /// Stops clicks and chooses success or failure from gameSuccess as it stands when time runs
    /// out.
    /// </summary>
    public void LevelEnd()
    {
        GameState = NBGameState.gsFinish;
        BubbleManager.Instance.isCanClick = false;
        
        if (gameSuccess)
        {
            LevelSuccess();
        }
        else
        {
            LevelFailed();
        }
    }

    public void LevelSettle()
    {
        UIManager.Instance.ShowBox(UIBoxType.GameSuccessBox);
    }

    /// <summary>
    /// Coins are one per 50 points of the level's own target, plus one per 10 points over the
    /// cumulative target, capped by the points earned this level. Example: oldScore 3000, target
    /// 5000, current 5600 gives 2000/50 = 40 plus 600/10 = 60, for 100 coins.
    /// </summary>
    private void LevelSuccess()
    {
        int score = Mathf.Clamp(NowLevel.score - oldScore, 0, int.MaxValue);
        int scoreMore = currentScore - oldScore;
        int bonuscore = Mathf.Clamp(currentScore - NowLevel.score, 0, scoreMore);

        ScoreRewardCoin = score / 50;
        BonusRewardCoin = bonuscore / 10;
        TotalRewardCoin = ScoreRewardCoin + BonusRewardCoin;
        SAVING.Coin += TotalRewardCoin;

        SAVING.Save();

        LevelSettle();
    }

    private void LevelFailed()
    {          
        AudioManager.Instance.PauseMusic(1);
        UIManager.Instance.ShowBox(UIBoxType.GameEndBox);

        SAVING.Save();
    }

    public void ExcitaionReward()
    {
        // Passes half the level time and half of (90 − current bubble count), truncated, then
        // records that the ad was watched.
        FailedExcitation.WatchADExcitation(NowLevel.time * 0.5f,
            (int)((90 - BubbleManager.Instance.bubbleList.Count) * 0.5f));
        didWatchedAd = true;
    }

    /// <summary>
    /// Each wait gives the previous step time to finish; the loops poll until the board has
    /// finished clearing and refilling.
    /// </summary>
    IEnumerator ConroutineStartLevel()
    {
        ResetGame();

        yield return new WaitForSeconds(0.05f);
        // Time and skill charges are read only after ResetGame has zeroed them.
        levelTime = NowLevel.time;
        skillCount = NowLevel.skill;

        BubbleManager.Instance.CleanGame();

        while (BubbleManager.Instance.IsCleaning)
            yield return new WaitForSeconds(0);

        UIManager.Instance.ShowBox(UIBoxType.GameStart);
        gameTip.Tip = NowLevel.tip;
        gameTip.gameObject.SetActive(true);

        yield return new WaitForSeconds(2f);
        ISingleton<NBItemBoxControll>.Instance.InitItemBox();
        UIManager.Instance.ShowBox(UIBoxType.GameUIBox);
        yield return new WaitForSeconds(0.5f);
        UIManager.Instance.ShowBox(UIBoxType.GameBox);

        // Tilt gravity is enabled two seconds after this call (see BDInput.Init).
        INPUT.Init();

        if (BBADDER != null)
        {
            BBADDER.Reset(NowLevel.d, NowLevel.n);
        }

        yield return new WaitForSeconds(0.1f);
        BubbleManager.Instance.InitGame();

        while (BubbleManager.Instance.isFreshing)
            yield return new WaitForSeconds(0);

        yield return new WaitForSeconds(0.5f);
        readyTip.SetActive(true);
        AudioManager.Instance.Play("ReadyGo");

        // The carried score is restored while still paused, so gameSuccess stays false until play
        // starts; oldScore marks where this level's earnings begin.
        CurrentScore = SAVING.Score;
        oldScore = CurrentScore;

        yield return new WaitForSeconds(1.4f);
        GameState = NBGameState.gsGaming;
        
        // A carried score strictly above the target passes the level as soon as play starts.
        if(CurrentScore > NowLevel.score)
        {
            LevelPass();
        }
        BubbleManager.Instance.isCanClick = true;
        controllMask.SetActive(false);

        screenMask.transform.DOScale(new Vector3(1, 0, 1), 0.3f).SetEase(Ease.InSine).OnComplete(delegate ()
        {
            screenMask.SetActive(false);
        });

        yield return null;
    }

    /// <summary>
    /// Pausing first keeps the CurrentScore = 0 below from touching gameSuccess. The screen mask
    /// grows from zero height to cover the screen during setup.
    /// </summary>
    private void ResetGame()
    {
        GameState = NBGameState.gsPause;
        INPUT.ResetGravity();
        UIManager.Instance.HideBox(UIBoxType.GameUIBox);
        BubbleManager.Instance.isCanClick = false;
        controllMask.SetActive(true);
        screenMask.SetActive(true);
        screenMask.transform.localScale = new Vector3(1, 0, 1);
        screenMask.transform.DOScale(new Vector3(1, 1, 1), 0.3f).SetEase(Ease.InSine);

        levelTime = 0;
        skillCount = 0;
        CurrentScore = 0;
        oldScore = 0;
        gameSuccess = false;
        levelClear = false;
        didWatchedAd = false;
        isHurry = false;

        ScoreRewardCoin = 0;
        BonusRewardCoin = 0;
        TotalRewardCoin = 0;
    }

    public bool didWatchedAd = false;

}
