using UnityEngine;

/// <summary>
/// The challenge's result when no phase was done.
/// </summary>
public class ChallengeFailedUI : MonoBehaviour
{
    public GameObject uiBox;

    public void ResetUI()
    {
        uiBox.SetActive(false);
    }

    public void ShowFailedUi()
    {
        BubbleManager.Instance.isCanClick = false;
        uiBox.SetActive(true);
    }
}
