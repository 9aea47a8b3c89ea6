/*
 * Pops a dialog box in and out over a mask with DOTween. Show scales the box from zero to one in
 * 0.3 seconds, and Hide shrinks it back before deactivating it.
 */
using UnityEngine;
using DG.Tweening;

public class SkipCall : MonoBehaviour {

    public GameObject uiBox;
    public GameObject mask;

    bool canClick;

    public void Show()
    {
        canClick = false;

        // 播放动画
        mask.SetActive(true);

        // Setting the scale to zero before activation keeps the box from showing at full size
        // before the tween starts.
        uiBox.transform.localScale = Vector3.zero;
        uiBox.SetActive(true);

        uiBox.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            canClick = true;
        });

    }
    public void Hide()
    {
        canClick = false;

        // The mask and box are deactivated in OnComplete, so the shrink stays visible.
        uiBox.transform.DOScale(0, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            mask.SetActive(false);
            uiBox.SetActive(false);
            canClick = true;
        });
        
    }

    /// <summary>
    /// 确定
    /// </summary>
    public void OnClickOK()
    {
    }

    /// <summary>
    /// 取消
    /// </summary>
    public void OnClickCancle()
    {
        Hide();
    }

}
