using System.Collections.Generic;
using SELSATIX;

/// <summary>
/// A table of records of type T, keyed by the reader's key column and kept in the order read.
/// </summary>
public class BCInfo<T> : BCInfoReader where T : IFRoot, new()
{
    protected Dictionary<string, T> mInfos = new Dictionary<string, T>();
    protected List<T> mList = new List<T>();

    protected override void BeforeRead(bool _clean)
    {
        if (_clean)
        {
            mInfos.Clear();
            mList.Clear();
        }
    }

    protected override bool OnReadRow(string _key, NLIni _ini)
    {
        T info = NLSerialer.DeSerial<T>(_ini);
        info.Normalize();
        // A repeated key replaces the earlier row.
        if (mInfos.ContainsKey(_key))
        {
            mList.Remove(mInfos[_key]);
        }
        mInfos[_key] = info;
        mList.Add(info);
        return true;
    }

    /// <summary>
    /// Null when the key is missing.
    /// </summary>
    public T this[string _key]
    {
        get
        {
            T info;
            if (_key != null && mInfos.TryGetValue(_key, out info))
            {
                return info;
            }
            return null;
        }
    }

    /// <summary>
    /// By position in the order read; null out of range.
    /// </summary>
    public T this[int _index]
    {
        get
        {
            if (_index < 0 || _index >= mList.Count)
            {
                return null;
            }
            return mList[_index];
        }
    }

    public int Count
    {
        get { return mList.Count; }
    }
}
