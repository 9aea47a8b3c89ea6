/// <summary>
/// Enums that classify shop commodities and item kinds, and choose payment in coins or diamonds.
/// </summary>
public enum NBCommodityType
{
    ctNormalCommodity,
    ctGroupCommodity,
}

public enum NBItemType
{
    itBubbleItem,
    itBubbleFragment,
    itBackFragment,
}

public enum NBPayType
{
    ptCoin,
    ptDiamond,
}
