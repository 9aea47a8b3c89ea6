/*
 * Builds a row of item icons from StringItems, a ';'-separated list of type/count entries, one
 * entry per frame. Add merges counts into an existing icon of the same type. For a new type it
 * clones Mod_Item, placed Space units right of the previous icon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BDUIItemBox : MonoBehaviour
{
    public string StringItems = string.Empty;

    public BDUIItem Mod_Item;
    Dictionary<int, BDUIItem> mItems = new Dictionary<int, BDUIItem>();

    public int Space = 50;


    // Use this for initialization
    void Start()
    {
        Load();
    }
    IEnumerator IniterFromStr()
    {
        Clear();
        yield return 0;

        SELSATIX.NLIni _ini = new SELSATIX.NLIni(StringItems, ';');
        yield return 0;

        // Keys must be numeric type ids; ids of 0 or less are skipped.
        foreach (var kv in _ini.AsArray)
        {
            int _type = System.Convert.ToInt32(kv.Key);
            if (_type > 0)
            {
                Add(_type, (int)kv.Value);
            }

            yield return 0;
        }
    }

    public void Load()
    {
        if(!string.IsNullOrEmpty(StringItems))
            StartCoroutine(IniterFromStr());
    }

    /// <summary>
    /// Icons are deactivated, not destroyed. New icons start again at x = 0.
    /// </summary>
    public void Clear()
    {
        foreach (var item in mItems.Values)
        {
            item.gameObject.SetActive(false);
        }
        mItems.Clear();
    }

    public BDUIItem Add(int _type, int _C)
    {
        BDUIItem _find = this[_type];
        if (_find != null)
        {
            _find.Add(_C);
            return _find;
        }

        if (Mod_Item != null)
        {
            // Position comes from how many icons exist; with Space 50, the third icon sits at x =
            // 100.
            _find = Instantiate<BDUIItem>(Mod_Item);
            _find.transform.SetParent(this.transform);
            _find.transform.localPosition = Vector3.right * Space * mItems.Count;
            _find.Set(_type, _C);

            mItems.Add(_type, _find);

            return _find;
        }

        return null;
    }

    public BDUIItem this[int _type]
    {
        get
        {
            if (mItems.ContainsKey(_type))
            {
                return mItems[_type];
            }
            return null;
        }
    }
}
