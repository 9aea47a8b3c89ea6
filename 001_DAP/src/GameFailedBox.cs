/*
 * Drives the level-failed panel. ShowBox shows the achieved score and the shortfall against the
 * level target, and decides whether a rewarded-video button is offered. The player can restart,
 * which goes through the RookieGuard and GameData.ADInterval counters that decide whether an
 * interstitial is requested. Or they can watch the rewarded video, whose end callback calls
 * BD.ExcitaionReward. Both routes end in ReStartGame, which hides the panel and calls
 * BD.LevelStart unless FailedExcitation.IsExcitation is set.
 */
using DAP;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameFailedBox : NBUIBox
{
    public GameObject uiBox;
    public Text scoreTx;
    public Text LevelScoreTx;
    public Text hightScoreTx;

    public GameObject WatchAdBtn;
    public GameObject adTip;

    /// <summary>
    /// Enables the adTip pulse in Update. It is true only when the video was already loaded at
    /// ShowBox.
    /// </summary>
    private bool canClickAD;

    public string[] adTipText;

    /// <summary>
    /// trans keeps a single pulse tween running at a time. isClickAd is cleared in ShowBox and set
    /// by the first video press.
    /// </summary>
    bool trans;
    bool isClickAd;
    bool canClick;

    /// <summary>
    /// Cleared by each play-again press; CoroutineStartGame waits for it to become nonzero.
    /// </summary>
    int isInterState;
    int adTime;
 
    public override void ShowBox()
    {
        // The failure counter only grows while the free ad count is zero or below.
        if(DAPCenter.FreeADCount <= 0)
        {
            DAPCenter.SetFaildADCount(DAPCenter.FaildADCount + 1);
        }
        canClick = true;
        base.ShowBox();
        isClickAd = false;
        canClickAD = false;

        AudioManager.Instance.Play("Failed");

        uiBox.SetActive(true);
        uiBox.transform.localScale = Vector3.one;

        // There are three cases. If the video is loaded and no ad was watched, an active button
        // with adTipText[0] is offered. If it is not loaded, DAPCenter is asked to load it and a
        // disabled button with adTipText[1] is shown. If an ad was already watched, the button
        // stays as the last HideBox left it, inactive.
        if (!BD.Instance.didWatchedAd && DAPCenter.VIDEO.Loaded)
        {
            canClickAD = true;
            WatchAdBtn.transform.localScale = Vector3.zero;
            WatchAdBtn.GetComponent<Button>().interactable = true;
            WatchAdBtn.GetComponentInChildren<Text>(true).text = adTipText[0];
            WatchAdBtn.SetActive(true);
        }
        else if (!BD.Instance.didWatchedAd)
        {
            DAPCenter.VIDEO.Load();
            canClickAD = false;
            WatchAdBtn.transform.localScale = Vector3.zero;
            WatchAdBtn.GetComponent<Button>().interactable = false;
            WatchAdBtn.GetComponentInChildren<Text>(true).text = adTipText[1];
            WatchAdBtn.SetActive(true);
        }

        BubbleManager.Instance.isCanClick = false;

        scoreTx.text = BD.Instance.CurrentScore.ToString();

        // Shows the target above the shortfall in small red text. A target of 1000 with 750 scored
        // shows 1000 and (250).
        LevelScoreTx.text = $"{BD.NowLevel.score}\n<size=20><color=#FF0000>({BD.NowLevel.score - BD.Instance.CurrentScore})</color></size>";
    }

    private void Update()
    {
        if (!canClickAD)
        {
            return;
        }
        //判断是否激活广告按钮--->两个：广告开启和没有开启
        //如果开启了：这里就有一些很有趣的动画了
        if (WatchAdBtn.activeSelf && !trans)
        {
            trans = true;
            adTip.transform.DOScale(1.2f, 0.4f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
            {
                trans = false;
            });
        }
    }

    public override void HideBox()
    {
        uiBox.transform.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InOutBack).
            OnComplete(() =>
            {
                base.HideBox();
                uiBox.SetActive(false);
                // The video button is reset to hidden at zero scale, so the next ShowBox starts
                // from the same state.
                WatchAdBtn.transform.localScale = Vector3.zero;
                WatchAdBtn.SetActive(false);
                this.transform.localScale = Vector3.one;
            });
    }

    //再玩一次
    public void OnPlayAgainBtnClick()
    {
        if (!canClick)
        {
            return;
        }
        // Left false after this press. ReStartGame does not restore it; the next ShowBox does.
        canClick = false;
        isInterState = 0;
        AudioManager.Instance.ButtonClick();

        int rookieGuard = PlayerPrefs.GetInt("RookieGuard", 1);

     
        //最开始前两次失败不弹广告
        if (rookieGuard < 2)
        {
            DAPLog.Add($"当前还在新手免广告阶段: {rookieGuard}");
            PlayerPrefs.SetInt("RookieGuard", rookieGuard + 1);
            GameData.ADInterval += 1;
            PlayerPrefs.Save();
            ReStartGame();
            return;
        }

        // After the rookie phase, ADInterval alternates. At 1 it rises to 2 and the level restarts
        // without an ad; at 2 or more it resets to 1 and an ad is requested. With no other change
        // in between, an interstitial comes on every second failed restart.
        if (GameData.ADInterval < 2)
        {
            DAPLog.Add($"未达到观看广告的次数: {GameData.ADInterval}");
            GameData.ADInterval += 1;
            ReStartGame();
            return;
        }

        GameData.ADInterval = 1;

        DAPLog.Add($"失败2次，播放插屏广告{DAPCenter.FaildADCount}");

        DAPLog.Add("PlayInter...");
        // The ad is requested only if INTER exists and can play, and ReStartGame runs immediately
        // without waiting for it.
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
        ReStartGame();
    }

    private System.Collections.IEnumerator CoroutineStartGame()
    {
        float waitTime = 0.0f;
        // Polls once per frame and gives up after 5 seconds of accumulated deltaTime, so the
        // restart happens even if isInterState is never set.
        while (isInterState == 0)
        {
            waitTime += Time.deltaTime;
            if (waitTime >= 5.0f)
            {
                break;
            }
            yield return new WaitForSeconds(0.0f);
        }
        ReStartGame();
    }

    void ReStartGame()
    {
        // While FailedExcitation.IsExcitation is true, the panel stays open and no level starts.
        if (FailedExcitation.IsExcitation)
        {
            return;
        }
        HideBox();
        BD.Instance.LevelStart();
    }

    //点击广告按钮
    public void OnWatchADBtnClick()
    {
        if (!canClick)
        {
            return;
        }
        // Allows one video request per showing of the panel.
        if (isClickAd)
        {
            return;
        }

        if (FailedExcitation.IsExcitation)
        {
            return;
        }
        canClick = false;
        WatchAdBtn.transform.DOScale(0f, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            WatchAdBtn.gameObject.SetActive(false);
            canClick = true;
        });
        isClickAd = true;
        DAPCenter.SetRewardADCount(1);

        // Captured by the callbacks so the reward and restart from the end callback happen at most
        // once per press, even if the callback fires more than once.
        bool isRewardSuccess = false;

        // If the video is not loaded at the time of the press, nothing plays, but the button is
        // still hidden and isClickAd stays set.
        if (DAPCenter.VIDEO.Loaded)
        {
            DAPCenter.VIDEO.Play().
                WaitForEnd(
                () =>
                {
                    DAPLog.Add("激励视频播放完成");
                    if (isRewardSuccess)
                    {
                        return;
                    }
                    isRewardSuccess = true;

                    BD.Instance.ExcitaionReward();

                    ReStartGame();
                }
                ).
                WaitForClick(
                () =>
                {
                    // A click on the video restarts the level without granting the reward.
                    DAPLog.Add("点击了激励视频");
                    ReStartGame();
                }
                ).
                WaitForError(
                () =>
                {
                    // A playback error only logs. The button is already hiding, so the player is
                    // left with play again, which canClick allows once the hide tween finishes.
                    DAPLog.Add("激励视频播放失败");
                }
                );
        }

    }
}
