/*
 * BTipInfo is one tip row and BDTip is a table of them. Pop returns a random tip about 30% of the
 * time and an empty string otherwise.
 */
using UnityEngine;

public class BTipInfo : IFRoot
{
    public int id = 0;
    public int rate = 0;
    public string key = string.Empty;
    public string tip = string.Empty;

    public BTipInfo()
    {
        id = 0;
        rate = 0;
        key = string.Empty;
        tip = string.Empty;
    }
}

public class BDTip :BCInfo<BTipInfo>
{
    public string Pop { get{ return RandomOne(); } }

    string RandomOne()
    {
        if (Random.Range(0, 100) < 70)
            return string.Empty;

        // Random.Range with integers excludes the top value; Min keeps the index at or below Count
        // − 1.
        return this[Mathf.Min(Count - 1, Random.Range(0, Count))].tip;
    }
}
