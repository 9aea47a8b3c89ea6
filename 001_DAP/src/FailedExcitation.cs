using System.Collections;
using UnityEngine;

/// <summary>
/// The reward of the failed level's video: the level goes on with extra time and bubbles.
/// IsExcitation is set while the level is being resumed, so a restart asked for meanwhile is
/// skipped.
/// </summary>
public static class FailedExcitation
{
    public static bool IsExcitation = false;

    public static void WatchADExcitation(float _time, int _bubbles)
    {
        IsExcitation = true;
        BD.Instance.StartCoroutine(Excitation(_time, _bubbles));
    }

    static IEnumerator Excitation(float _time, int _bubbles)
    {
        UIManager.Instance.HideBox(UIBoxType.GameEndBox);
        // The failed box shrinks in 0.4 s before play goes on.
        yield return new WaitForSeconds(0.5f);
        BD.Instance.LevelTime = _time;
        BubbleManager.Instance.AddBubble(_bubbles);
        AudioManager.Instance.ResumeMusic(0);
        BubbleManager.Instance.isCanClick = true;
        BD.GameState = BD.NBGameState.gsGaming;
        IsExcitation = false;
    }
}
