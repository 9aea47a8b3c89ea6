/*
 * Holds item stacks keyed by item id and the arithmetic between such collections. BDItem is one id
 * with a count, and it looks up its static description through the BDepot singleton. BDItemGroup
 * keeps at most one BDItem per id, merges counts on add, and refuses any subtraction that would go
 * below zero. The capped AddItem moves items out of another group until a total is reached.
 * ToString and CreateFromStr share the 'id=count;' text form, so a group can be written out and
 * read back.
 */
using SELSATIX;
using SELSATIX.Web;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class BDItem : IFRoot
{
    public int itemid;
    public int count;

    public BDItem(int _id, int _count)
    {
        itemid = _id;
        count = _count;
    }

    public BDItemInfo Info
    {
        get
        {
            // Returns null until a BDepot has run Awake and set the singleton; the id is looked up
            // as text.
            if (BDepot.s_Instance != null)
            {
                return BDepot.s_Instance.GetItemInfoById(itemid.ToString());
            }
            return null;
        }
    }
}


public class BDItemGroup
{
    protected Dictionary<int, BDItem> mItems = new Dictionary<int, BDItem>();

    /// <summary>
    /// Set true by every AddItem overload, including adds of a zero count; Clear leaves it
    /// unchanged.
    /// </summary>
    public bool NewItem;


    public void Clear()
    {
        mItems.Clear();
    }

    public void AddItem(int _id, int _count)
    {
        NewItem = true;
        if (mItems.ContainsKey(_id))
        {
            mItems[_id].count += _count;
        }
        else
        {
            BDItem _added = new BDItem(_id, _count);
            mItems.Add(_id, _added);
        }
    }

    public void AddItem(BDItem _added)
    {
        NewItem = true;
        if (mItems.ContainsKey(_added.itemid))
        {
            mItems[_added.itemid].count += _added.count;
        }
        else
        {
            // Stores a copy, so later changes to the caller's BDItem do not alter this group.
            BDItem newItem = new BDItem(_added.itemid, _added.count);
            mItems.Add(_added.itemid, newItem);
        }
    }

    public void AddItem(BDItemGroup _IG)
    {
        NewItem = true;
        BDItem[] items = _IG.AsArry;
        foreach (BDItem item in items)
        {
            AddItem(item);
        }
    }

    public BDItemGroup AddItem(BDItemGroup _IG, int _Max)
    {
        NewItem = true;
        // The room left under the cap. With 7 items held and _Max 10, _Balance is 3; at or over
        // the cap nothing moves and _IG comes back untouched.
        int _Balance = _Max - ALLCount;
        if (_Balance <= 0)
        {
            return _IG;
        }

        BDItem[] items = _IG.AsArry;
        for (int i = 0; i < items.Length; i++)
        {
            // Example with _Balance 3 and _IG holding A=2, B=5: A moves whole (balance 1), then 1
            // of B moves, and _IG is left with A=0, B=4. The order follows the dictionary's
            // enumeration.
            if (_Balance >= items[i].count)
            {
                AddItem(items[i]);
                // Subtract before calling ReduceItem: items[i] is _IG's own instance, and
                // ReduceItem drops its count to 0.
                _Balance -= items[i].count;
                _IG.ReduceItem(items[i]);
            }
            else
            {
                AddItem(items[i].itemid, _Balance);
                _IG.ReduceItem(items[i].itemid, _Balance);
                _Balance = 0;
            }

            if (_Balance <= 0)
            {
                return _IG;
            }
        }

        return _IG;
    }

    /// <summary>
    /// Subtracts only when enough is held; otherwise nothing changes and false is returned. An
    /// entry that reaches 0 stays in the dictionary, so Count and HasItem still see it.
    /// </summary>
    public bool ReduceItem(int _ID, int _Count)
    {
        if (mItems.ContainsKey(_ID))
        {
            if (mItems[_ID].count >= _Count)
            {
                mItems[_ID].count -= _Count;
                return true;
            }
        }
        return false;
    }

    public void ReduceItem(BDItemGroup _IG)
    {
        BDItem[] items = _IG.AsArry;
        foreach (BDItem item in items)
        {
            ReduceItem(item);
        }
    }

    public bool ReduceItem(BDItem _Item)
    {
        if (mItems.ContainsKey(_Item.itemid))
        {
            if (mItems[_Item.itemid].count >= _Item.count)
            {
                mItems[_Item.itemid].count -= _Item.count;
                return true;
            }
        }
        return false;
    }

    public bool CanBuy(BDItemGroup _IG)
    {
        BDItem[] items = _IG.AsArry;
        foreach (BDItem item in items)
        {
            if (mItems.ContainsKey(item.itemid))
            {
                // Each held count must exceed the one in _IG, so holding exactly the required
                // amount returns false. An empty _IG returns true.
                if (mItems[item.itemid].count > item.count)
                {
                    continue;
                }
            }
            return false;
        }
        return true;
    }

    public BDItem GetItemByID(int _id)
    {
        if (mItems.ContainsKey(_id))
        {
            return mItems[_id];
        }
        return null;
    }

    public bool HasItem(int _id)
    {
        BDItem _item = GetItemByID(_id);
        return _item != null;
    }

    public BDItem this[int _id]
    {
        get
        {
            return GetItemByID(_id);
        }
    }

    public int Count
    {
        get
        {
            return mItems.Count;
        }
    }

    /// <summary>
    /// Sum of counts over all entries, unlike Count, which is the number of distinct ids.
    /// </summary>
    public int ALLCount
    {
        get
        {
            var enumItem = mItems.Values;
            int _count = 0;
            foreach(BDItem item in enumItem)
            {
                _count += item.count;
            }
            return _count;
        }
    }

    public int GetItemCount(int _id)
    {
        BDItem _item = GetItemByID(_id);
        if (_item != null)
        {
            return _item.count;
        }
        return 0;
    }

    public BDItem[] AsArry
    {
        get
        {
            BDItem[] array = new BDItem[Count];
            mItems.Values.CopyTo(array, 0);
            return array;
        }
    }

    public override string ToString()
    {
        string send = string.Empty;
        foreach (BDItem __item in mItems.Values)
        {
            // Writes the same 'id=count;' form that CreateFromStr reads, ending with a separator.
            send += string.Format("{0}={1};", __item.itemid, __item.count);
        }
        return send;
    }

    public static BDItemGroup CreateFromStr(string _itemlist, char _split = ';')
    {
        BDItemGroup _group = new BDItemGroup();
        if (string.IsNullOrEmpty(_itemlist))
        {
            return _group;
        }
        string[] items = _itemlist.Split(_split);
        for (int i = 0; i < items.Length; i++)
        {
            int id = 0;
            int count = 0;
            // Parts without '=' or starting with '=' leave id at 0 and are skipped. For example
            // "3=2;5=x;=4" gives 3 with 2 and 5 with 0, because a failed count parse still adds
            // the id.
            int pos = items[i].IndexOf('=');
            if (pos > 0)
            {
                string sid = items[i].Substring(0, pos);
                string scount = items[i].Substring(pos + 1, items[i].Length - pos - 1);
                int.TryParse(sid, out id);
                int.TryParse(scount, out count);
            }
            if (id > 0)
            {
                _group.AddItem(id, count);
            }
        }
        return _group;
    }
}
