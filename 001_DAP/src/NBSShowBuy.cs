using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows what a purchase brought, until closed.
/// </summary>
public class NBSShowBuy : ISingleton<NBSShowBuy>
{
    public GameObject uiBox;
    public Image icon;
    public Text gotTxt;

    public void ShowYourGot(string _name, int _count, Sprite _icon, bool _playSound)
    {
        gotTxt.text = string.Format("You got {0} x{1}", _name, _count);
        icon.sprite = _icon;
        uiBox.SetActive(true);
        // What was bought shows at once in the menu's bag or the level's item box.
        if (PlayBagUiController.Instance != null)
        {
            PlayBagUiController.Instance.UpdateItemBag();
        }
        if (ISingleton<NBItemBoxControll>.Instance != null)
        {
            ISingleton<NBItemBoxControll>.Instance.UpdateCounts();
        }
        if (_playSound)
        {
            AudioManager.Instance.Play("Success");
        }
    }

    public void OnClickClose()
    {
        uiBox.SetActive(false);
    }
}
