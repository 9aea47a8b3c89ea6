/*
 * Shows and hides the pause panel with bounce tweens and routes its buttons to resume, restart or
 * the main menu. canClick stays false until the bounce-in ends, so no button acts mid-animation.
 */
using UnityEngine;
using DG.Tweening;

public class PauseBox : NBUIBox
{
    public GameObject uiBox;
    private bool canClick;

    public override void ShowBox()
    {
        base.ShowBox();
        canClick = false;
        uiBox.SetActive(true);
        BubbleManager.Instance.isCanClick = false;
        uiBox.transform.localScale = Vector3.zero;

        if (uiBox != null)
        {
            uiBox.transform.DOScale(1f, 0.4f).SetEase(Ease.OutBounce).OnComplete(() => { canClick = true; });
        }
    }

    public override void HideBox()
    {
        if (uiBox != null)
        {
            uiBox.transform.DOScale(0f, 0.4f).SetEase(Ease.InBounce).OnComplete(() =>
            {
                base.HideBox();
                uiBox.SetActive(false);
                canClick = true;
            });
        }
    }

    public void OnPlayBtnClick()
    {
        if(!canClick)
        {
            return;
        }
        HideBox();

        AudioManager.Instance.ButtonClick();

        //恢复游戏
        Invoke("ResumeGame", 0.3f);
    }


    /// <summary>
    /// 继续游戏
    /// </summary>
    private void ResumeGame()
    {
        // Setting gsGaming restarts GameUIBox's per-frame updates. This runs 0.3 s into the 0.4 s
        // hide tween.
        BD.GameState = BD.NBGameState.gsGaming;
        BubbleManager.Instance.isCanClick = true;
    }

    /// <summary>
    /// 重新游戏点击按鈕
    /// </summary>
    public void OnRePlayBtnClick()
    {
        if (!canClick)
        {
            return;
        }
        AudioManager.Instance.ButtonClick();
        HideBox();

        Invoke("RePlayGame", 0.2f);
    }
    private void RePlayGame()
    {
        BD.Instance.LevelStart();
    }

    /// <summary>
    /// 返回主页菜單
    /// </summary>
    public void OnBackBtnClick()
    {
        if (!canClick)
        {
            return;
        }
        UIManager.Instance.HideBox(UIBoxType.PauseBox);
        AudioManager.Instance.ButtonClick();
        // mask comes from NBUIBox and is hidden here before leaving the scene.
        mask.gameObject.SetActive(false);
        NBSceneLoader.Instance.LoadScene("MainScene", null, null, 0f);

    }
}
