/*
 * Keeps the in-level HUD in step with BD. ShowBox resets the bars and texts and fills in the level
 * number, skill count and time. Update then refreshes score and time every frame, but only while
 * BD.GameState is gsGaming, so the HUD freezes while paused. The score display trails the real
 * score with a delay and a count-up, while the time bar follows BD directly and its text pulses
 * under 25 percent left.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameUIBox : NBUIBox
{
    public GameObject uiBox;

    public GameObject levelPassEff;

    /// <summary>
    /// Seconds the displayed score has lagged behind BD's score; counting up starts once this
    /// passes 1.5.
    /// </summary>
    private float scoreWaitTick = 0.0f;

    //分数
    public Text levelTxt;
    private float playerScore;
    public Text scoreTxt;

    public Text skillCount;

    private float playerTime;
    public Text timeTxt;
    private Color timeTextOldColor;
    public Color timeTextDangerColor;
    private bool isTimeChange;
    //分数进度条
    public Image scoreBar;
    //分数底板进度条
    public Image scoreBackBar;
    //计时器
    public Image timeBar;

    private void Start()
    {
        timeTextOldColor = timeTxt.color;
    }

    // Update is called once per frame
    void Update()
    {
        //游戏状态不为开始时，不刷新
        if (BD.GameState != BD.NBGameState.gsGaming)
        {
            return;

        }

        UpdateScore();
        UpdateTime();
    }


    public override void ShowBox()
    {
        ResetUI();

        levelTxt.text = "Level - " + BD.NowLevel.id;
        playerTime = BD.Instance.LevelTime;
        skillCount.text = BD.Instance.SkillCount.ToString();
        timeTxt.text = BD.Instance.LevelTime.ToString();

        scoreTxt.text = BD.Instance.CurrentScore.ToString();
        uiBox.SetActive(true);
    }

    public override void HideBox()
    {
        uiBox.SetActive(false);
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    public override void ResetUI()
    {
        levelPassEff.SetActive(false);

        playerScore = 0.0f;
        //初始化分数文字
        scoreTxt.text = playerScore.ToString();

        playerTime = 0.0f;
        isTimeChange = false;

        //初始化分数底板进度条 现在还是空的
        scoreBar.fillAmount = 0f;
        scoreBackBar.fillAmount = 0f;
        //初始化时间进度条 初始为满的
        timeBar.fillAmount = 1f;
        scoreWaitTick = 0.0f;
    }

    /// <summary>
    /// 通关特效
    /// </summary>
    public void LevelPass()
    {
        levelPassEff.SetActive(true);

        AudioManager.Instance.Play("SealSound", 1f, 0.45f);
    }

    private void PlayBonusMusic()
    {
        // Needs an ICLooper on the same GameObject.
        GetComponent<ICLooper>().PlayBonus();
    }

    /// <summary>
    /// 刷新分数
    /// </summary>
    private void UpdateScore()
    {
        // The back bar jumps to the new percentage at once. The front bar and text catch up after
        // the 1.5 s wait, adding fixedDeltaTime * 1000 per frame, which is 20 points per frame
        // with a 0.02 s fixed step.
        if (playerScore < BD.Instance.CurrentScore)
        {
            //进度条
            scoreBackBar.fillAmount = BD.LevelScorePercent;
            scoreWaitTick += Time.deltaTime;
            if (scoreWaitTick > 1.5f)
            {
                //分数刷新
                playerScore += Time.fixedDeltaTime * 1000f;
                // playerScore is a float, so the division is not truncated: 500 of a 1000 target
                // fills 0.5.
                if(scoreBar != null)
                {
                    //进度条刷新
                    scoreBar.fillAmount = playerScore / BD.NowLevel.score;
                }
                if(scoreTxt != null)
                {
                    scoreTxt.text = playerScore.ToString();
                }
            }
        }
        else if (scoreWaitTick > 1.5f)
        {
            playerScore = BD.Instance.CurrentScore;
            scoreWaitTick = 0;

            if (scoreBar != null)
            {
                scoreBar.fillAmount = playerScore / BD.NowLevel.score;
            }
            if (scoreTxt != null)
            {
                scoreTxt.text = playerScore.ToString();
            }
        }
    }

    /// <summary>
    /// 刷新时间
    /// </summary>
    private void UpdateTime()
    {
        // The text truncates the remaining time, so 9.8 shows as 9.
        timeTxt.text = ((int)BD.Instance.LevelTime).ToString();

        timeBar.fillAmount = BD.LevelLeftTimePercent;

        //判定已经剩余的时间 低于总时间的25% 
        if (BD.LevelLeftTimePercent < 0.25f && !BD.Instance.gameSuccess && !isTimeChange)
        {
            // isTimeChange stays true until the colour has returned, so under 25 percent the text
            // pulses about once a second: 0.5 s to the danger colour at 1.4 scale, then 0.5 s
            // back.
            isTimeChange = true;

            timeTxt.transform.DOScale(1.4f, 0.5f);

            timeTxt.DOColor(timeTextDangerColor, 0.5f).OnComplete(() =>{

                timeTxt.DOColor(timeTextOldColor, 0.5f).OnComplete(() =>
                {
                    isTimeChange = false;

                });

                timeTxt.transform.DOScale(1, 0.5f) ;

            });
        }
    }

    /// <summary>
    /// 更新技能道具数量
    /// </summary>
    /// <param name="_count"></param>
    public void UpdateSkillCount(int _count)
    {
        skillCount.text = _count.ToString();
    }


    public void OnPauseBtnClick()
    {
        // The pause panel is shown before BD pauses the level.
        UIManager.Instance.ShowBox(UIBoxType.PauseBox);
        BD.Instance.LevelPause();
        AudioManager.Instance.ButtonClick();
    }
}
