using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start-of-level box that fills in the level number, cumulative score target and time from
/// BD.NowLevel, then plays the start effect.
/// </summary>
public class BDWinLevelStart : NBUIBox
{
    public GameObject uiBox;
    public GameObject effStart;

    public Text txLevelName;
    public Text txLevelScore;
    public Text txLevelTime;

    /// <summary>
    /// The score shown is the cumulative target, not the per-level NowLevelTargetScore. The texts
    /// are optional but uiBox and effStart must be set.
    /// </summary>
    public override void ShowBox()
    {
        uiBox.SetActive(true);

        if (txLevelName != null)
        {
            txLevelName.text = string.Format("LEVEL {0}", BD.NowLevel.id);
        }
        if (txLevelScore != null)
        {
            txLevelScore.text = string.Format("{0}", BD.NowLevel.score);
        }
        if (txLevelTime != null)
        {
            txLevelTime.text = string.Format("{0}", BD.NowLevel.time);
        }

        effStart.SetActive(true);
    }
}
