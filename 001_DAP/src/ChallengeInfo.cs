using UnityEngine;

/// <summary>
/// The challenge chosen for sc_Challenge, kept with the game data across the scene load.
/// </summary>
public class ChallengeInfo : MonoBehaviour
{
    public ChallengeData leveldata;
    public bool loadSuccess;
    public int phaseCount;
    public int maxBubbleCount;
    public float levelTime;
    public int[] rewardCoin = new int[0];
    public int[][] targetClearBubbleCount = new int[0][];

    public void SetChallengeData(ChallengeData _data)
    {
        leveldata = _data;
        loadSuccess = _data.loaded;
        phaseCount = _data.phaseCount;
        maxBubbleCount = _data.maxBubbleCount;
        levelTime = _data.levelTime;
        rewardCoin = _data.rewardCoin;
        targetClearBubbleCount = _data.targetClearBubbleCount;
    }
}
