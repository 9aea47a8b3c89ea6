/*
 * Fills the shop grid with one view per commodity row whose item is found in the item table.
 * InitShop first destroys the views of any earlier call, so it can run again after the tables
 * change. A click on a view opens the buy dialog with that goods' item, price, description and
 * icon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the commodity table's goods in the shop; a click on one opens the buy dialog with it.
/// </summary>
public class ShopController : MonoBehaviour
{
    public static ShopController Instance;

    public Transform goodsGrid;
    public GetItemIcon goodsPrefab;

    private List<GetItemIcon> mGoods = new List<GetItemIcon>();

    private void Awake()
    {
        Instance = this;
    }

    public void InitShop()
    {
        foreach (GetItemIcon goods in mGoods)
        {
            Destroy(goods.gameObject);
        }
        mGoods.Clear();
        NBCommodityData data = NBCommodityData.s_Instance;
        for (int i = 0; i < data.Count; i++)
        {
            IShopItemData goods = data[i];
            NBItemInfo info = NBItemData.s_Instance.GetItemInfoById(goods.ItemID.ToString());
            if (info == null)
            {
                continue;
            }
            Sprite icon = NBItemData.GetItemSprite(info.mainIcon);
            GetItemIcon view = Instantiate(goodsPrefab, goodsGrid);
            view.name = "goods " + info.name;
            view.gameObject.SetActive(true);
            view.SetIconInfo(icon, NBItemData.GetItemSprite(info.backIcon), NBItemData.GetItemSprite(info.maskIcon), info.name, goods.UnitPrice.ToString());
            // The lambda captures goods, info and icon, which are declared inside the loop, so
            // each button opens its own goods and not the last row's.
            view.GetComponent<Button>().onClick.AddListener(() =>
            {
                BuyItemControll.Instance.ShowBuyItem(info.name, goods.ItemID, goods.UnitPrice, info.description, icon);
            });
            mGoods.Add(view);
        }
    }
}
