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
