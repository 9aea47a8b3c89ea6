/*
 * Opens the shop panel with its window growing from nothing to full size; closing shrinks the
 * window first and hides the panel only when that tween completes.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The shop window: opens and closes over the menu.
/// </summary>
public class NNBShop : ISingleton<NNBShop>
{
    public GameObject shopPanel;
    public GameObject uiBox;

    public void OnClickOpenShop()
    {
        shopPanel.SetActive(true);
        uiBox.transform.localScale = Vector3.zero;
        uiBox.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack);
    }

    public void OnClickCloseShop()
    {
        uiBox.transform.DOScale(0f, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
        {
            shopPanel.SetActive(false);
        });
    }
}
