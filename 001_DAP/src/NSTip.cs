using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A one-line tip shown on its text.
/// </summary>
public class NSTip : MonoBehaviour
{
    public Text tipText;

    public string Tip
    {
        get { return tipText.text; }
        set { tipText.text = value; }
    }
}
