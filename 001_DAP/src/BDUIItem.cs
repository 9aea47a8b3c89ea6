/*
 * Shows one item as an icon and a count, and hides itself when the count is zero or less.
 */
using UnityEngine;
using UnityEngine.UI;

public class BDUIItem : MonoBehaviour {
    public int ItemType = 1;
    public int Count = 0;

    public Sprite[] TypeSprites;
    public Image imgICON;
    public Text txCount;
	// Use this for initialization
	void Start () {
        Reset();
	}

    /// <summary>
    /// ItemType is 1-based: type 1 uses TypeSprites[0]. An out-of-range type keeps the current
    /// sprite.
    /// </summary>
    void Reset()
    {
        if (imgICON != null && TypeSprites != null)
        {
            if (ItemType > 0 && ItemType - 1 < TypeSprites.Length)
            {
                imgICON.sprite = TypeSprites[ItemType - 1];
            }
        }

        if (txCount != null)
        {
            txCount.text = Count.ToString();
        }

        this.gameObject.SetActive(Count>0);
    }

    public BDUIItem Set(int _t, int _c)
    {
        ItemType = _t;
        Count = _c;

        Reset();
        return this;
    }

    public BDUIItem Add(int _c)
    {
        Count += _c;
        Reset();
        return this;
    }
}
