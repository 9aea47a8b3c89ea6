using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's item box: shows the bag's bubble items with their counts; a click uses one, takes it
/// from the bag and saves. An empty item offers itself for sale instead, the level paused.
/// </summary>
public class NBItemBoxControll : ISingleton<NBItemBoxControll>
{
    public Transform itemGrid;
    /// <summary>
    /// Whether a use takes the item from the bag; the tutorial's items cost nothing.
    /// </summary>
    public bool costItem = true;

    private List<NBBubbleItem> mItems = new List<NBBubbleItem>();

    public void InitItemBox()
    {
        foreach (NBBubbleItem item in mItems)
        {
            Destroy(item.gameObject);
        }
        mItems.Clear();
        NBItemData data = NBItemData.s_Instance;
        for (int i = 0; i < data.Count; i++)
        {
            if (NBItemInfo.GetItemType(data[i].type) != NBItemType.itBubbleItem)
            {
                continue;
            }
            int id = int.Parse(data[i].id);
            int count = GameData.SaveData.bag.GetItemCount(id);
            NBBubbleItem item = NBItemFactory.GetABubbleItem(data[i].id).GetComponent<NBBubbleItem>();
            item.transform.SetParent(itemGrid, false);
            item.SetBubbleItemInfo(count, true, true, new BDItem(id, count));
            mItems.Add(item);
        }
    }

    public void UseItem(string _id)
    {
        // In a level, items work only while it plays.
        if (BD.Instance != null && BD.GameState != BD.NBGameState.gsGaming)
        {
            return;
        }
        int id = int.Parse(_id);
        if (costItem)
        {
            BDItemGroup bag = GameData.SaveData.bag;
            if (!bag.ReduceItem(id, 1))
            {
                OfferItem(id);
                return;
            }
            GameData.SaveData.Save();
            UpdateCounts();
        }
        BubbleManager.Instance.isCanClick = false;
        NBUseItem.Use(_id);
        StartCoroutine(WaitUsed());
    }

    /// <summary>
    /// Shows the bag's counts, after a use or a purchase.
    /// </summary>
    public void UpdateCounts()
    {
        foreach (NBBubbleItem item in mItems)
        {
            item.Count = GameData.SaveData.bag.GetItemCount(item.id);
        }
    }

    /// <summary>
    /// Taps come back once the item's effect on the board is over.
    /// </summary>
    IEnumerator WaitUsed()
    {
        yield return null;
        while (BubbleManager.Instance.IsCleaning || BubbleManager.Instance.isFreshing)
        {
            yield return null;
        }
        BubbleManager.Instance.isCanClick = true;
    }

    void OfferItem(int _id)
    {
        IShopItemData goods = NBCommodityData.s_Instance.GetByItemId(_id);
        NBItemInfo info = NBItemData.s_Instance.GetItemInfoById(_id.ToString());
        if (goods == null || info == null || BD.Instance == null)
        {
            return;
        }
        BD.Instance.LevelPause();
        BubbleManager.Instance.isCanClick = false;
        ISingleton<BuyItemControll>.Instance.ShowBuyItem(info.name, _id, goods.UnitPrice, info.description, NBItemData.GetItemSprite(info.mainIcon));
    }
}
