using SELSATIX;
using UnityEngine;

/// <summary>
/// One challenge of the picker, read from its file in Resources as key=value lines: cost,
/// phaseCount, maxBubbleCount, levelTime, rewardCoin (three, ';'-separated, the first being the
/// least paid) and target (per bubble type, ';'-separated, the clear counts of each phase,
/// ','-separated; a type whose first count is 0 takes no part).
/// </summary>
public class ChallengeData
{
    public bool loaded;
    public int cost;
    public int minReward;
    public int phaseCount;
    public int maxBubbleCount;
    public float levelTime;
    public int[] rewardCoin = new int[0];
    public int[][] targetClearBubbleCount = new int[0][];

    public bool Load(string _file)
    {
        TextAsset ta = Resources.Load<TextAsset>(_file);
        if (ta == null)
        {
            Debug.LogError("Challenge file missing: " + _file);
            return loaded = false;
        }
        NLIni ini = new NLIni(ta.text, '\n');
        cost = ini["cost"].AsInt;
        phaseCount = ini["phaseCount"].AsInt;
        maxBubbleCount = ini["maxBubbleCount"].AsInt;
        levelTime = ini["levelTime"].AsFloat;
        rewardCoin = CCommon.StringTointList(ini["rewardCoin"], ";", 0);
        string[] types = ini["target"].AsString.Split(';');
        targetClearBubbleCount = new int[types.Length][];
        loaded = rewardCoin.Length == 3 && phaseCount > 0;
        for (int i = 0; i < types.Length; i++)
        {
            targetClearBubbleCount[i] = CCommon.StringTointList(types[i], ",", 0);
            loaded = loaded && targetClearBubbleCount[i].Length == phaseCount;
        }
        minReward = rewardCoin.Length > 0 ? rewardCoin[0] : 0;
        return loaded;
    }
}
