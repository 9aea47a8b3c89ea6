/*
 * Shows a score popup as "+" followed by the value.
 */
using UnityEngine;
using UnityEngine.UI;

public class BDScoreTip : MonoBehaviour {

    public Text TextUI;

    public int Score
    {
        set
        {
            if(TextUI!=null)
                TextUI.text = string.Format("+{0}", value);
        }
    }

}
