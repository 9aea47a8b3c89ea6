/*
 * Runs the level-complete panel. ShowBox fills in the level name, the target and achieved score
 * and the two reward amounts from BD, hides the reward texts and collapses the buttons, then
 * starts AddCoin. AddCoin reveals the parts on a timed sequence, counts the total reward up on
 * screen, and only then grows the buttons and sets canClick. Every button handler checks canClick
 * first, so nothing responds until the count-up ends or while HideBox is running. The play-again
 * and next-level paths hide the panel and reach BD through a 0.2 second Invoke.
 */
using UnityEngine;
using DAP;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;


public class GameCompleteBox : NBUIBox
{
    public GameObject uiBox;
    [Header("分数组件与关卡目标分数组件")]
    public Text targetScoreTx;
    public Text scoreTx;
    [Header("分数金币奖励组件")]
    public Text RewardTx;

    public Text levelNameTxt;
    public NSprite EFF_Reward;
    public GameObject backEffect;
    public Text scoreRewardTxt;
    public Text zeroTxtScore;

    public Text bonusRewardTxt;
    public Text zeroTxtShake;
    public AudioSource coinRewardAudio;

    public GameObject startGameBtn;
    public GameObject backHomeBtn;
    public GameObject restartBtn;
    /// <summary>
    /// Gate shared by all three button handlers. It is false from ShowBox until AddCoin ends, and
    /// from HideBox until its shrink tween completes.
    /// </summary>
    private bool canClick;

    public override void ShowBox()
    {
        base.ShowBox();

        Reset();

        canClick = false;

        AudioManager.Instance.Play("Success");

        uiBox.SetActive(true);
        uiBox.transform.localScale = Vector3.one;
        // Bubble input is switched off while the panel is up; nothing in this class turns it back
        // on.
        BubbleManager.Instance.isCanClick = false;

        levelNameTxt.text = "Level " + BD.NowLevel.id;

        scoreRewardTxt.text = BD.ScoreRewardCoin.ToString();
        scoreRewardTxt.gameObject.SetActive(false);
        zeroTxtScore.gameObject.SetActive(false);

        bonusRewardTxt.text = BD.BonusRewardCoin.ToString();
        bonusRewardTxt.gameObject.SetActive(false);
        zeroTxtShake.gameObject.SetActive(false);
        RewardTx.gameObject.SetActive(false);

        // Each button is flattened on one axis so it is invisible: the start button vertically,
        // the other two horizontally. The DOScale(1f) at the end of AddCoin restores all three
        // axes to 1.
        startGameBtn.transform.localScale = new Vector3(1f, 0f, 1f);
        backHomeBtn.transform.localScale = new Vector3(0f, 1f, 1f);
        restartBtn.transform.localScale = new Vector3(0f, 1f, 1f);

        //开启关卡奖励
        StartCoroutine(AddCoin(BD.TotalRewardCoin));

    }

    private void Reset()
    {
        targetScoreTx.text = BD.NowLevel.score.ToString();
        scoreTx.text = BD.Instance.CurrentScore.ToString();
        RewardTx.text = "0";
    }

    /// <summary>
    /// 添加金币
    /// </summary>
    /// <param name="_coin">目标奖励金币</param>
    /// <returns>协程</returns>
    IEnumerator AddCoin(int _coin)
    {
        // Timeline: after 0.6 s the background effect appears, 1.6 s later the score reward, 0.6 s
        // later the bonus reward, and 1.2 s later the counter starts, so about 4 seconds pass
        // before counting.
        yield return new WaitForSeconds(0.6f);

        backEffect.SetActive(true);

        yield return new WaitForSeconds(1.6f);

        // A zero reward shows its zero-text object instead of the number. The number's parent is
        // moved to last sibling so it draws over its siblings.
        if (BD.ScoreRewardCoin > 0)
        {
            scoreRewardTxt.transform.parent.SetAsLastSibling();
            scoreRewardTxt.gameObject.SetActive(true);
        }
        else
        {
            zeroTxtScore.gameObject.SetActive(true);
        }
        
        yield return new WaitForSeconds(0.6f);

        if (BD.BonusRewardCoin > 0)
        {
            bonusRewardTxt.transform.parent.SetAsLastSibling();
            bonusRewardTxt.gameObject.SetActive(true);
        }
        else
        {
            zeroTxtShake.gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(1.2f);

        float tmpCoin = 0.0f;

        RewardTx.gameObject.SetActive(true);
        RewardTx.transform.localScale = Vector3.one * 1.5f;

        float oldCoin = tmpCoin;

        // Adding deltaTime * _coin each frame makes the count take about one second whatever the
        // total. For 300 coins at 60 fps it climbs about 5 per frame and ends after about 60
        // frames. A total of zero or less skips the loop and goes straight to the final text.
        while (tmpCoin < _coin)
        {
            tmpCoin += Time.deltaTime * _coin;

            RewardTx.text = ((int)tmpCoin).ToString();

            // The coin sound plays once per more than 10 counted coins, so at 5 per frame it plays
            // about every third frame, and only when AudioManager reports sound on.
            if ((tmpCoin - oldCoin) > 10.0f)
            {
                oldCoin = tmpCoin;
                if (AudioManager.Instance.isPlaying)
                {
                    coinRewardAudio.Play();
                }
            }
            
            // A zero-second wait resumes the loop on a later frame, so the count advances once per
            // frame.
            yield return new WaitForSeconds(0.0f);
        }

        // The float counter overshoots the total on its last step, so the exact value is written
        // after the loop.
        RewardTx.text = _coin.ToString();
        RewardTx.transform.localScale = Vector3.one;

        startGameBtn.transform.DOScale(1f, 0.3f);
        backHomeBtn.transform.DOScale(1f, 0.3f);
        restartBtn.transform.DOScale(1f, 0.3f);

        canClick = true;
    }

    public override void HideBox()
    {
        canClick = false;
        backEffect.SetActive(false);
        // canClick turns true again only once the shrink has finished and the box is hidden.
        uiBox.transform.DOScale(0f, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
        {
            canClick = true;
            base.HideBox();
            uiBox.SetActive(false);
        });
    }

    public void OnPlayAgainBtnClick()
    {
        if (!canClick)
        {
            return;
        }
        AudioManager.Instance.ButtonClick();
        HideBox();

        // The restart is invoked 0.2 s after HideBox starts its 0.3 s shrink, so BD begins the
        // level while the panel is still animating out.
        Invoke("PlayAgain", 0.2f);
    }

    private void PlayAgain()
    {
        BD.Instance.LevelStart();
    }

    public void OnNextLevelBtnClick()
    {
        if (!canClick)
        {
            return;
        }
        AudioManager.Instance.ButtonClick();
        HideBox();

        // RookieGuard defaults to 1 and is shared with GameFailedBox. While it is below 2, the
        // press stores the next value and skips the ad, so the first such press on a fresh save is
        // ad-free.
        int rookieGuard = PlayerPrefs.GetInt("RookieGuard", 1);


        if (rookieGuard < 2)
        {
            DAPLog.Add($"当前还在新手免广告阶段: {rookieGuard}");
            PlayerPrefs.SetInt("RookieGuard", rookieGuard + 1);
            PlayerPrefs.Save();
            GameData.ADInterval += 1;
            Invoke("NextLevel", 0.2f);
            return;
        }

        // The interstitial is requested only when INTER exists and reports it can play. Its
        // callbacks only log, and NextLevel is invoked after 0.2 s whether or not an ad was shown
        // or has ended.
        DAPLog.Add("PlayInter...");
        if (DAPCenter.INTER != null)
        {
            if (DAPCenter.INTER.isCouldPlay)
            {
                DAPCenter.INTER.Play().
                    WaitForEnd(
                        () =>
                        {
                            DAPLog.Add("Inter End");
                        }
                        ).
                    WaitForClick(
                        () =>
                        {
                            DAPLog.Add("Inter Click");
                        }
                        ).
                    WaitForError(
                        () =>
                        {
                            DAPLog.Add("Inter Error");
                        }
                        );
            }
        }
        Invoke("NextLevel", 0.2f);
    }

    private void NextLevel()
    {
        BD.Instance.NextLevel();
    }


    public void OnBackHomeBtnClick()
    {
        if (!canClick)
        {
            return;
        }
        AudioManager.Instance.ButtonClick();
        // This path does not call HideBox; it loads the main scene directly, with no readiness
        // check or callback.
        NBSceneLoader.Instance.LoadScene("MainScene", null, null, 0f);
    }

    private void BackHome()
    {
        Debug.Log("回家");
       
    }


}
