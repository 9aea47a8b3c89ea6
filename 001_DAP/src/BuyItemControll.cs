using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 購買道具UI控制器
/// BuyItemControll - Buy Item UI Controller
/// 
/// 管理道具購買界面的顯示和交互
/// Manages display and interaction of item purchase interface
/// </summary>
public class BuyItemControll : ISingleton<BuyItemControll>
{
    /// <summary> 遮罩遊戲物件 Mask game object </summary>
    public GameObject mask;
    /// <summary> UI框遊戲物件 UI box game object </summary>
    public GameObject uiBox;
    /// <summary> 道具圖示 Item icon </summary>
    public Image icon;
    /// <summary> 數量物件 Count object </summary>
    public GameObject countObj;
    /// <summary> 道具名稱文字 Item name text </summary>
    public Text nameTxt;
    /// <summary> 價格文字 Price text </summary>
    public Text priceTxt;
    /// <summary> 數量文字 Count text </summary>
    public Text countTxt;
    /// <summary> 描述文字 Description text </summary>
    public Text descriptionTxt;
    /// <summary> 金幣不足提示 Qiong B tip prefab </summary>
    public GameObject qiongBTip;
    /// <summary> 可否點擊標記 Can click flag (hidden) </summary>
    [HideInInspector]
    public bool canClick;

    /// <summary> 當前購買數量 Current purchase count </summary>
    int currentCount;
    /// <summary> 單價 Unit price </summary>
    int price;
    /// <summary> 道具名稱 Item name </summary>
    string itemName;
    /// <summary> 道具ID Item ID </summary>
    int id;

    /// <summary>
    /// 顯示購買界面
    /// Display buy item interface
    /// </summary>
    /// <param name="_name">道具名稱 Item name</param>
    /// <param name="_id">道具ID Item ID</param>
    /// <param name="_price">道具價格 Item price</param>
    /// <param name="_description">道具描述 Item description</param>
    /// <param name="_icon">道具圖示 Item icon</param>
    public void ShowBuyItem(string _name, int _id, int _price, string _description, Sprite _icon)
    {
        // Every call starts the quantity at 1 and the price text at one unit price, so nothing is
        // kept from the last item shown.
        itemName = _name;
        id = _id;
        price = _price;
        icon.sprite = _icon;
        countObj.SetActive(true);
        currentCount = 1;
        countTxt.text = currentCount.ToString();
        priceTxt.text = price.ToString();
        nameTxt.text = _name;
        descriptionTxt.text = _description;
        mask.SetActive(true);
        uiBox.SetActive(true);
        // The box grows from zero to full size. canClick turns true only when that tween
        // completes.
        uiBox.transform.localScale = Vector3.zero;
        uiBox.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            canClick = true;
        });
    }

    /// <summary>
    /// 隱藏購買界面
    /// Hide buy item interface
    /// </summary>
    /// <param name="onHidaFinish">隱藏完成回調 Hide complete callback</param>
    public void HideBuyItem(UnityAction onHidaFinish)
    {
        // Input is blocked while the box shrinks. The OnComplete callback sets canClick back to
        // true once the box is hidden.
        canClick = false;
        uiBox.transform.DOScale(0f, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
        {
            mask.SetActive(false);
            uiBox.SetActive(false);
            canClick = true;
            if (onHidaFinish != null)
            {
                onHidaFinish();
            }
        });
    }

    /// <summary>
    /// 點擊增減按鈕
    /// Click increase/decrease button
    /// </summary>
    /// <param name="_value">增減數值 Increase/decrease value</param>
    public void OnClickAddOrDivBtn(int _value)
    {
        // The count is clamped to 1..99. Adding 5 to 97 gives 99, and subtracting 3 from 2 gives
        // 1.
        currentCount += _value;
        if (currentCount > 99)
        {
            currentCount = 99;
        }
        if (currentCount < 1)
        {
            currentCount = 1;
        }
        countTxt.text = currentCount.ToString();
        // The total shown is count times unit price. For example, 4 at 25 shows 100.
        priceTxt.text = (currentCount * price).ToString();
    }

    /// <summary>
    /// 點擊購買按鈕
    /// Click buy button
    /// </summary>
    public void OnClickBuy()
    {
        // If GameData.Instacne is null, no coins are checked or taken and nothing is saved. The
        // dialog still closes and still reports the items as received.
        if (GameData.Instacne != null)
        {
            if (GameData.SaveData.Coin < currentCount * price)
            {
                // The notice is spawned under this object, and returning here keeps the dialog
                // open with the same count.
                Instantiate(qiongBTip, transform);
                return;
            }
            // Coins are taken before the items are added to the bag, and a single Save writes both
            // changes.
            GameData.SaveData.Coin -= currentCount * price;
            GameData.SaveData.bag.AddItem(id, currentCount);
            GameData.SaveData.Save();
        }
        HideBuyItem(() =>
        {
            // This runs after the hide tween. It reads currentCount and the icon sprite as they
            // are when the tween finishes.
            ISingleton<NBSShowBuy>.Instance.ShowYourGot(itemName, currentCount, icon.sprite, true);
        });
    }

    /// <summary>
    /// 點擊關閉按鈕
    /// Click close button
    /// </summary>
    public void OnClickCloseBtn()
    {
        // ResumeGame is scheduled even when canClick is false, so a close during a tween still
        // resumes play after 0.2 s.
        Invoke("ResumeGame", 0.2f);
        if (canClick)
        {
            HideBuyItem(null);
        }
    }

    /// <summary>
    /// 恢復遊戲
    /// Resume game
    /// </summary>
    void ResumeGame()
    {
        if (BD.Instance != null)
        {
            BD.GameState = BD.NBGameState.gsGaming;
            BubbleManager.Instance.isCanClick = true;
        }
    }
}
