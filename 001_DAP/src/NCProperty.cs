using System.Collections.Generic;
using SELSATIX;
using UnityEngine;

/// <summary>
/// A combat unit's buffs: each adds annexes by type for as long as it lasts. A buff is written as
/// type=point,factor pairs separated by ';', e.g. "att=10,0.2;denf=5".
/// </summary>
public class NCProperty : MonoBehaviour
{
    private Dictionary<int, Dictionary<NCAnnexType, NCAnnex>> mBuffs = new Dictionary<int, Dictionary<NCAnnexType, NCAnnex>>();
    private int mLastID = 0;

    /// <summary>
    /// The buff's id, above 0; 0 when the text holds no known annex type.
    /// </summary>
    public int Add(string _buff)
    {
        Dictionary<NCAnnexType, NCAnnex> annexes = new Dictionary<NCAnnexType, NCAnnex>();
        foreach (KeyValuePair<string, nill> kv in new NLIni(_buff ?? string.Empty, ';').AsArray)
        {
            NCAnnexType type = NCAnnex.StrToAT(kv.Key);
            if (type == NCAnnexType.atNULL)
                continue;
            NCAnnex annex = kv.Value.AsString;
            annexes[type] = annexes.ContainsKey(type) ? annexes[type] + annex : annex;
        }
        if (annexes.Count == 0)
            return 0;
        mBuffs.Add(++mLastID, annexes);
        return mLastID;
    }

    public void Remove(int _id)
    {
        mBuffs.Remove(_id);
    }

    /// <summary>
    /// The sum of the lasting buffs' annexes of one type.
    /// </summary>
    public NCAnnex this[NCAnnexType _type]
    {
        get
        {
            NCAnnex sum = NCAnnex.Enmpty;
            foreach (Dictionary<NCAnnexType, NCAnnex> buff in mBuffs.Values)
            {
                if (buff.ContainsKey(_type))
                    sum += buff[_type];
            }
            return sum;
        }
    }
}
