/*
 * BILevelInfo is one row of level settings (cumulative score target, adder interval and batch,
 * time, skill charges, tip), and BDLevel is the table of those rows.
 */
using UnityEngine;

public class BILevelInfo : IFRoot
{
    public int id = 0;
    public int score = 0;
    public int d = 0;
    public int n = 0;
    public int time = 0;
    public int skill = 0;
    public string tip;

    public BILevelInfo()
    {

    }

    public BILevelInfo(int _id, int _score)
    {
        id = _id;
        score = _score;
    }

    /// <summary>
    /// Returns a new object on each read; its score of 0 means BD can never count the level as
    /// passed.
    /// </summary>
    public static BILevelInfo Empty
    {
        get
        {
            return new BILevelInfo(1, 0);
        }
    }
}

public class BDLevel : BCInfo<BILevelInfo>
{

}
