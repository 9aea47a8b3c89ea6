using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An item's icon with its name and count, as shown in the reward list and the shop.
/// </summary>
public class GetItemIcon : MonoBehaviour
{
    public Image mainImage;
    public Image backImage;
    public Image maskImage;
    public Text nameTxt;
    public Text countTxt;

    public void SetIconInfo(Sprite _main, Sprite _back, Sprite _mask, string _name, string _count)
    {
        mainImage.sprite = _main;
        backImage.sprite = _back;
        maskImage.sprite = _mask;
        nameTxt.text = _name;
        countTxt.text = _count;
    }

    public void SetCount(int _count)
    {
        countTxt.text = _count.ToString();
    }
}
