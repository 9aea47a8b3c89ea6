using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The challenge's result when a grade was reached: the grade, the coins paid and the time used.
/// </summary>
public class ChallengeSuccessUI : MonoBehaviour
{
    public GameObject uiBox;
    public Text gradeTxt;
    public Text coinTxt;
    public Text timeTxt;

    public void ResetUI()
    {
        uiBox.SetActive(false);
    }

    public void ShowChallengeSuccessUI(int _grade, int _coin, int _seconds)
    {
        BubbleManager.Instance.isCanClick = false;
        gradeTxt.text = "Grade " + _grade;
        coinTxt.text = "+" + _coin;
        timeTxt.text = _seconds + " s";
        uiBox.SetActive(true);
    }
}
