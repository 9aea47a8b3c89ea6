using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial's tip line, typed out a few characters a frame.
/// </summary>
public class NBTip : MonoBehaviour
{
    public Text tipText;
    public bool isWritting;

    private string mInfo = string.Empty;
    private int mSpeed = 1;

    public void EmptyText()
    {
        StopAllCoroutines();
        isWritting = false;
        tipText.text = string.Empty;
    }

    /// <summary>
    /// The line to write and how many characters a frame.
    /// </summary>
    public void SetInfo(string _info, int _speed)
    {
        mInfo = _info;
        mSpeed = Mathf.Max(1, _speed);
    }

    public void Write()
    {
        StopAllCoroutines();
        StartCoroutine(Writing());
    }

    IEnumerator Writing()
    {
        isWritting = true;
        for (int shown = 0; shown < mInfo.Length; shown += mSpeed)
        {
            tipText.text = mInfo.Substring(0, shown);
            yield return null;
        }
        tipText.text = mInfo;
        isWritting = false;
    }
}
