/*
 * Shows a popup for one treasure box with its first open-animation frame and its required opening
 * time. It then offers three ways to thaw the box. Each button shrinks the window with a bounce
 * tween. Only when the tween completes does it call thawBox with that button's mode and hide the
 * panel. One static instance is kept.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ThawBox : MonoBehaviour {
    private NBTreasureBoxItem box;
    public GameObject thawPanel;
    public GameObject tipWindow;
    public Text openTime;
    public GameObject Icon;

    public static ThawBox Insctance;

    private void Awake()
    {
        // A duplicate removes only this component, not its GameObject.
        if (Insctance != null)DestroyImmediate(this);
        else
        {
            Insctance = this;
        }
    }

    public void ShowThawBox(NBTreasureBoxItem _box)
    {
        box = _box;
        thawPanel.SetActive(true);
        // Starting from zero makes the following tween pop the window in.
        tipWindow.transform.localScale = Vector3.zero;
        Icon.GetComponent<Image>().sprite = box.animOpenFrame[0];
        tipWindow.transform.DOScale(1f, 0.4f).SetEase(Ease.OutBounce);
        int time = box.openTimeRequired;
        // openTimeRequired is treated as seconds, so 3725 gives 1 h, 2 min and 5 s, shown as
        // "01:02:05".
        int iSecond = (time % 60);
        int iMin = (time / 60) % 60;
        int iHour = time / 3600;
        openTime.text = string.Format("{0:D2}:{1:D2}:{2:d2}", iHour, iMin, iSecond);
    }

    public void OnClickWatchAd()
    {
        tipWindow.transform.DOScale(0f, 0.4f).SetEase(Ease.InBounce).OnComplete(() =>
        {
            // This runs after the close tween finishes, so box must still refer to the box that
            // was shown.
            box.thawBox(NBTreasureBoxItem.openType.otHalf);
            thawPanel.SetActive(false);
        });
    }

    public void OnClickUseDiamond()
    {
        tipWindow.transform.DOScale(0f, 0.4f).SetEase(Ease.InBounce).OnComplete(() =>
        {
            // Unlike the other two handlers, this one hides the panel before thawing.
            thawPanel.SetActive(false);
            box.thawBox(NBTreasureBoxItem.openType.otNow);
        });
    }

    public void OnClickNoThanks()
    {
        tipWindow.transform.DOScale(0f, 0.4f).SetEase(Ease.InBounce).OnComplete(() =>
        {
            box.thawBox(NBTreasureBoxItem.openType.otNormal);
            thawPanel.SetActive(false);
        });
    }
}
