using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One bubble item stack with its count, in the bag or in the level's item box, where a click uses
/// it.
/// </summary>
public class NBBubbleItem : MonoBehaviour
{
    public int id;
    public Image icon;
    public Text nameTxt;
    public Text countTxt;

    private int mCount;
    private bool mCanUse;
    private bool mShowEmpty;

    /// <summary>
    /// An empty stack is hidden unless it was set to show when empty.
    /// </summary>
    public int Count
    {
        get { return mCount; }
        set
        {
            mCount = value;
            countTxt.text = "x" + value;
            gameObject.SetActive(value > 0 || mShowEmpty);
        }
    }

    public void SetBubbleItemInfo(int _count, bool _canUse, bool _showEmpty, BDItem _item)
    {
        id = _item.itemid;
        mCanUse = _canUse;
        mShowEmpty = _showEmpty;
        NBItemInfo info = NBItemData.s_Instance.GetItemInfoById(id.ToString());
        if (info != null)
        {
            name = "item " + info.name;
            nameTxt.text = info.name;
            icon.sprite = NBItemData.GetItemSprite(info.mainIcon);
        }
        Count = _count;
    }

    public void OnClickItem()
    {
        if (mCanUse)
        {
            ISingleton<NBItemBoxControll>.Instance.UseItem(id.ToString());
        }
    }
}
