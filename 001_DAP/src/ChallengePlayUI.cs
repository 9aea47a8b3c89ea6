using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The challenge's playing screen: time left and, per bubble type taking part, the bubbles cleared
/// against the target of its current phase.
/// </summary>
public class ChallengePlayUI : MonoBehaviour
{
    public GameObject uiBox;
    public Text timeTxt;
    public Text targetTxt;

    private int[][] mTargets;

    public void ResetUI()
    {
        mTargets = null;
        uiBox.SetActive(false);
    }

    public void InitUiBox(int[][] _targets, float _levelTime)
    {
        mTargets = _targets;
        uiBox.SetActive(true);
        UpdateTimeText(_levelTime);
    }

    public void UpdateTimeText(float _time)
    {
        timeTxt.text = ((int)_time).ToString();
    }

    private void Update()
    {
        NBChallengeController game = NBChallengeController.Instance;
        if (mTargets == null || game == null)
            return;
        string text = string.Empty;
        for (int i = 0; i < mTargets.Length; i++)
        {
            if (mTargets[i][0] <= 0)
                continue;
            int phase = Mathf.Min(game.m_currentPhase[i], mTargets[i].Length - 1);
            text += string.Format("{0}: {1}/{2}\n", i + 1, game.currentClearBubbleCount[i], mTargets[i][phase]);
        }
        targetTxt.text = text.TrimEnd('\n');
    }

    /// <summary>
    /// Pauses only while the play runs, so that resume goes back to play, never past a finish.
    /// </summary>
    public void OnClickPause()
    {
        if (NBChallengeController.Instance.state == NBChallengeController.NBState.nbsGamming)
            NBChallengeController.Instance.ChallengePause();
    }
}
