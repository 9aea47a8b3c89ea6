/*
 * Turns a pair of ';'-separated strings into a drop table and rolls that table into a BDItemGroup.
 * Init parses ItemList and FactorList once through DESDropString into three parallel arrays. Start
 * runs Init only if AddDrop has not already done so, and Drop must come after Init because it
 * reads those arrays. Each Drop call scales every entry's count at random and adds the entries
 * whose roll passes to a fresh group.
 */
using UnityEngine;
using System;
using SELSATIX;

public class BDDrop : MonoBehaviour
{
    public string ItemList;
    public string FactorList;

    /// <summary>
    /// Set by Init, so Start skips a second parse on components that AddDrop has already
    /// initialised.
    /// </summary>
    public bool Inited = false;

    protected int[] mItemIDs;
    protected int[] mCounts;
    protected int[] mFactors;

    void Start()
    {
        if (!Inited)
        {
            Init();
        }
    }
    public void Init()
    {
        DESDropString(ItemList, FactorList, out mItemIDs, out mCounts, out mFactors);
        Inited = true;
    }
    public BDItemGroup Drop()
    {
        BDItemGroup drop = new BDItemGroup();
        for (int i = 0; i < mItemIDs.Length; i++)
        {
            int id = mItemIDs[i];
            if (id > 0)
            {
                //数量
                float pop = 1;
                // The factor is a percentage, so 50 gives 0.5. Entries past the end of the factor
                // list keep 1, which the check below turns into 99.
                if (mFactors.Length > i)
                {
                    pop = mFactors[i] / 100.0f;
                }
                int count = 0;
                if (mCounts.Length > i)
                {
                    count = mCounts[i];
                    // The cast truncates toward zero, so a listed count of 10 becomes 5 to 13, and
                    // a count of 1 can become 0.
                    count = (int)(count * UnityEngine.Random.Range(0.5f, 1.3f));//随机数量
                }
                // Any factor of 100 or more, or a missing factor, reaches NLRandom.Bingo as 99.
                if (pop >= 1)
                {
                    pop = 99.0f;
                }
                bool hit = NLRandom.Bingo(pop);
                if (hit)
                {
                    drop.AddItem(id, count);
                }
            }
        }
        return drop;
    }

    public static void RemoveDrop(GameObject _obj)
    {
        if (_obj == null)
        {
            return;
        }
        BDDrop[] drop = _obj.GetComponents<BDDrop>();
        if (drop == null)
        {
            return;
        }
        for (int i = 0; i < drop.Length; i++)
        {
            // Destroy takes effect at the end of the frame, so these components still exist for
            // the rest of the current frame.
            UnityEngine.Object.Destroy(drop[i]);
        }
    }

    public static BDDrop AddDrop(GameObject _obj, string _itemlist, string _factorlist)
    {
        if (_obj == null)
        {
            return null;
        }
        BDDrop drop = _obj.AddComponent<BDDrop>();
        drop.ItemList = _itemlist;
        drop.FactorList = _factorlist;
        drop.Init();
        return drop;
    }


    public static void DESDropString(string _itemlist, string _factorlist, out int[] _ID, out int[] _COUNT, out int[] _FACTOR)
    {
        if (string.IsNullOrEmpty(_itemlist))
        {
            _itemlist = string.Empty;
        }
        NLIni ini = new NLIni(_itemlist, ';');
        System.Collections.Generic.KeyValuePair<string, nill>[] items = ini.AsArray;

        _ID = new int[items.Length];
        _COUNT = new int[items.Length];
        // Factors are parsed separately, so this array can be shorter or longer than the item
        // arrays; Drop indexes it by the same position.
        _FACTOR = CCommon.StringTointList(_factorlist, ";", 0);

        for (int i = 0; i < items.Length; i++)
        {
            int _i = 0;
            int _c = 0;
            // A key that is not a number leaves the id at 0, and Drop skips ids of 0 or less.
            int.TryParse(items[i].Key, out _i);
            _c = items[i].Value.AsInt;
            _ID[i] = _i;
            _COUNT[i] = _c;
        }
    }
}
