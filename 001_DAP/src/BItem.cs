/*
 * Shows a held item in a UI slot by copying its icon sprite and count into the Image and Text
 * fields; Hide deactivates the slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class BItem : MonoBehaviour
{
    public Image icon;
    public Image frame;
    public Text count;

    public BDItem item;

    private void Awake()
    {
        
    }
    public void Show(BDItem _item)
    {
        gameObject.SetActive(true);
        // With a null item, the slot is still activated and keeps whatever item, icon and count it
        // last showed.
        if (_item != null)
        {
            item = _item;
            icon.sprite = item.Info.IconMod;
            count.text = item.count.ToString();

            // Below one, the fields are still updated first, then the slot is deactivated again.
            if (_item.count < 1)
            {
                gameObject.SetActive(false);
            }
        }
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
