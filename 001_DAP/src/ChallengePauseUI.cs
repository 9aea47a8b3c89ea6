using UnityEngine;

/// <summary>
/// The challenge's pause screen; resume goes back to play.
/// </summary>
public class ChallengePauseUI : MonoBehaviour
{
    public GameObject uiBox;

    public void ResetUI()
    {
        uiBox.SetActive(false);
    }

    public void ShowPauseUI()
    {
        uiBox.SetActive(true);
        BubbleManager.Instance.isCanClick = false;
    }

    public void OnClickResume()
    {
        uiBox.SetActive(false);
        BubbleManager.Instance.isCanClick = true;
        NBChallengeController.Instance.state = NBChallengeController.NBState.nbsGamming;
    }
}
