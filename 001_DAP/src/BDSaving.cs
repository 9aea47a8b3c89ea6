/*
 * Keeps progress and stats in PlayerPrefs and mirrors level and score into the account from BDAcc.
 * When the account has loaded, Level and Score read from it; otherwise they read the local copies.
 * Setters write both. Save pushes the account online and writes the local keys.
 */
using UnityEngine;
using UnityEngine.Events;

public class BDSaving : MonoBehaviour {
    public BDAcc ACC;

    private int __Level = 0;
    private int __Score = 0;
    public int Level
    {
        get
        {
            if (ACC.Loaded)
                return ACC.INFO.level;
            else
                return __Level;
        }
        // Writes into ACC.INFO too, so ACC and its INFO must exist.
        set
        {
            __Level = value;
            ACC.INFO.level = value;
        }
    }
    public int Score
    {
        get
        {
            if (ACC.Loaded)
                return ACC.INFO.score;
            else
                return __Score;
        }

        set
        {
            __Score = value;
            ACC.INFO.score = value;
        }
    }

    private int _Highest = 0;

    /// <summary>
    /// Only ever grows; a lower value is ignored. OneKill works the same way.
    /// </summary>
    public int Highest
    {
        get { return _Highest; }
        set { _Highest = Mathf.Max(_Highest, value); }
    }
    public bool ClearALL = false;

    int _OneKill = 0;
    /// <summary>
    /// One life per 1000 total kills; 2500 gives 2.
    /// </summary>
    public int MaxLife { get { return AllKill / 1000; } }
    public int OneKill
    {
        get
        {
            
            return _OneKill;
        }
        set
        {
            _OneKill = Mathf.Max(value, _OneKill);
        }
    }

    public int BBClick;
    public int AllKill = 0;
    public int YYCount = 0;
    public int AllENQ = 0;

    void Awake()
    {
        ACC = GetComponentInChildren<BDAcc>();
        Reset();
    }

    /// <summary>
    /// Level is at least 1 even when nothing is stored. With ClearALL set, only level and score are
    /// reset, to 1 and 0.
    /// </summary>
    void Reset()
    {
        if (ClearALL == false)
        {
            Debug.Log("读取了存档");
            __Level = Mathf.Max(1, PlayerPrefs.GetInt("BDLevelNum"));
            __Score = Mathf.Max(0, PlayerPrefs.GetInt("BDLevelScore"));
            _OneKill = Mathf.Max(0, PlayerPrefs.GetInt("BDOneKill"));
            AllKill = Mathf.Max(0, PlayerPrefs.GetInt("BDAllKill"));
            YYCount = Mathf.Max(0, PlayerPrefs.GetInt("BDYYCount"));
            BBClick = Mathf.Max(0, PlayerPrefs.GetInt("BBClick"));
            _Highest = Mathf.Max(0, PlayerPrefs.GetInt("BDHigh"));
        }
        else
        {
            __Level = 1;
            __Score = 0;
        }
    }

    /// <summary>
    /// Once the account reply is handled, the account level is copied locally and the waiting
    /// callback runs.
    /// </summary>
    public BDSaving LoadWeb()
    {
        if (ACC == null)
            return this;

        BBase.AddLog("[BDAcc]:Start Load AccInfo");

        ACC.LOAD().WaitLoad(delegate (BIAccountInfo _info, string _err)
        {
            BBase.AddLog("[ACC LOAD]: " + _err);
            __Level = ACC.INFO.level;
            // 写入缓存

            if (mOnLoaded != null)
                mOnLoaded();

            BBase.AddLog("[BDAcc]:Success");
        });

        return this;
    }

    /// <summary>
    /// 等待载入数据(用在从web载入之后)
    /// </summary>
    public BDSaving WaitLoad(UnityAction _callback)
    {
        // Runs the callback at once if the account is already loaded; otherwise it stores the
        // callback, replacing any earlier one.
        if (ACC.Loaded == true && _callback != null)
        {
            _callback();
            return this;
        }

        mOnLoaded = _callback;
        return this;
    }

    public void AddBag(BDItemGroup _items)
    {
        ACC.BAG.AddItem(_items);
    }

    public void Save()
    {
        // Saves online as well as locally; AllENQ is not written to PlayerPrefs.
        ACC.SAVE();

        PlayerPrefs.SetInt("BDLevelNum", __Level);
        PlayerPrefs.SetInt("BDLevelScore", __Score);
        PlayerPrefs.SetInt("BDOneKill", _OneKill);
        PlayerPrefs.SetInt("BDAllKill", AllKill);
        PlayerPrefs.SetInt("BDYYCount", YYCount);
        PlayerPrefs.SetInt("BDHigh", _Highest);
        PlayerPrefs.SetInt("BBClick", BBClick);
        PlayerPrefs.Save();
    }

    UnityAction mOnLoaded;
}
