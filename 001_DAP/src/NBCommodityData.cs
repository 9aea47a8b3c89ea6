/// <summary>
/// The shop's goods: each sells one item of the item table for a unit price.
/// </summary>
public class NBCommodityData : BCInfo<IShopItemData>
{
    public static NBCommodityData s_Instance;

    protected override void Awake()
    {
        if (s_Instance == null)
        {
            s_Instance = this;
        }
        base.Awake();
    }

    /// <summary>
    /// The goods that sell this item, or null.
    /// </summary>
    public IShopItemData GetByItemId(int _itemId)
    {
        for (int i = 0; i < Count; i++)
        {
            if (this[i].ItemID == _itemId)
            {
                return this[i];
            }
        }
        return null;
    }
}
