/*
 * Shows log lines and live values on screen. BLogItem writes one string into its Text. BLoger
 * queues strings from Add and, at most once per MiniDur seconds, turns the oldest into a new
 * BLogItem copied from Mod_Item. ShowInfo keeps named value getters and rewrites txInfo from all
 * of them each time it is called.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BLogItem : MonoBehaviour
{
    public Text UILog;

    public string Log
    {
        set
        {
            if (UILog != null)
            {
                UILog.text = value;
            }
        }
    }
}


public class BLoger : MonoBehaviour
{
    public delegate object InfoGetter();
    public float MiniDur = 0.5f;
    public Text txInfo;

    public BLogItem Mod_Item;
    public Transform ROOT;

    Dictionary<string, InfoGetter> mInfoList;

    List<string> _LogList = new List<string>();

    float __last = 0;
    void Start()
    {
        // The first queued entry is the product name and version run together with no separator.
        Add(Application.productName + Application.version);
    }
    public void Add(string _log)
    {
        _LogList.Add(_log);
    }
    void OneLog(string _log)
    {
        if (Mod_Item == null)
        {
            return;
        }
        BLogItem logItem = GameObject.Instantiate<BLogItem>(Mod_Item);
        // Parents the item to ROOT when set, otherwise to this object, then resets its local
        // position and scale.
        logItem.transform.SetParent((ROOT == null)?transform:ROOT);
        logItem.transform.localPosition = Vector3.zero;
        logItem.transform.localScale = Vector3.one;

        logItem.Log = _log;
    }

    public void ShowInfo(string _key, InfoGetter _infogeter, bool _clear)
    {
        if (mInfoList == null)
        {
            mInfoList = new Dictionary<string, InfoGetter>();
        }
        if (txInfo == null)
        {
            // Returns before clearing or registering, so without txInfo the getter is dropped.
            return;
        }
        if (_clear)
        {
            mInfoList.Clear();
        }

        if (!string.IsNullOrEmpty(_key))
        {
            if (mInfoList.ContainsKey(_key))
            {
                mInfoList[_key] = _infogeter;
            }
            else
            {
                mInfoList.Add(_key, _infogeter);
            }
        }

        // Every getter is called once here, so the text shows the values at the time of this call
        // and is not refreshed later by this class.
        txInfo.text = string.Empty;

        foreach (KeyValuePair<string, InfoGetter> info in mInfoList)
        {
            if (!string.IsNullOrEmpty(txInfo.text))
            {
                txInfo.text += "\n";
            }

            object oValue = info.Value();
            txInfo.text += string.Format("<color=#A0A0A0>{0}</color>:<color=#FFFFFF>{1}</color>", info.Key, (oValue == null) ? string.Empty : oValue.ToString());
        }
    }



    /// <summary>
    /// Runs on the physics step. With MiniDur 0.5 and four queued lines, the last one appears about
    /// 1.5 s after the first.
    /// </summary>
    void FixedUpdate()
    {
        if (Time.time - __last < MiniDur)
        {
            return;
        }
        __last = Time.time;


        if (_LogList.Count > 0)
        {
            string _log = _LogList[0];
            _LogList.RemoveAt(0);
            OneLog(_log);
        }
    }
}
