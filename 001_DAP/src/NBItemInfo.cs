/*
 * One row of the item table, with every column, numbers included, kept as a string.
 */
using UnityEngine;

public class NBItemInfo : IFRoot
{
    public string id;
    public string relationId;
    public string type;
    public string name;
    public string backIcon;
    public string mainIcon;
    public string maskIcon;
    public string exFile;
    public string canSell;
    public string sellPrice;
    public string maxCount;
    public string description;

    /// <summary>
    /// Applies the same mapping as NBItemData.GetItemType to a raw string: unknown values become
    /// itBackFragment.
    /// </summary>
    public static NBItemType GetItemType(string type)
    {
        switch (type)
        {
            case "BubbleItem":
                return NBItemType.itBubbleItem;
            case "BubbleFragment":
                return NBItemType.itBubbleFragment;
            default:
                return NBItemType.itBackFragment;
        }
    }
}
