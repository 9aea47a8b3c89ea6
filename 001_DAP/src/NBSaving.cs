/*
 * Keeps the player's save: level, score, coins, kill and click counters, and the item and box
 * bags. LocalLoad and LocalSave move these values through PlayerPrefs keys. LoadWeb and Save also
 * go through the account in ACC, which on load either takes the local values or overwrites them.
 * WaitLoad and the parameterless Load and Save choose their path by the completion state or by the
 * data controller's correctNet.
 */
using UnityEngine;
using UnityEngine.Events;

public class NBSaving : MonoBehaviour
{
    public NBAcc ACC;

    // From ACC;
    private int __Level;
    private int __Score;

    private int _Highest;

    public bool ClearALL;
    private int _OneKill;
    public int NBClick;
    public int AllKill;
    public int YYCount;
    public int Coin;
    public int AllENQ;
    public BDItemGroup bag;
    public NBBoxGroup boxBag;

    private UnityAction mOnLoadFinished;
    private UnityAction mOnSaveFinished;

    /// <summary>
    /// Once the account has loaded, its values win; the setters write both copies, so ACC.INFO must
    /// exist.
    /// </summary>
    public int Level
    {
        get { return ACC.Loaded ? ACC.INFO.level : __Level; }
        set
        {
            __Level = value;
            ACC.INFO.level = value;
        }
    }

    public int Score
    {
        get { return ACC.Loaded ? ACC.INFO.score : __Score; }
        set
        {
            __Score = value;
            ACC.INFO.score = value;
        }
    }

    public int Highest
    {
        get { return _Highest; }
        // The value only grows: 500 stays 500 when 300 is set, and OneKill works the same way.
        set { _Highest = Mathf.Max(_Highest, value); }
    }

    public int MaxLife
    {
        // One life per 1000 total kills, so 2500 kills give 2.
        get { return AllKill / 1000; }
    }

    public int OneKill
    {
        get { return _OneKill; }
        set { _OneKill = Mathf.Max(value, _OneKill); }
    }

    void Awake()
    {
        ACC = GetComponentInChildren<NBAcc>();

        Reset();
    }

    /// <summary>
    /// Reads BD-prefixed keys, not the NB keys that LocalLoad uses, clamping level to at least 1
    /// and the rest to at least 0; with ClearALL set, only level and score are assigned. Unity also
    /// calls Reset in the editor when the component is reset.
    /// </summary>
    void Reset()
    {
        if (!ClearALL)
        {
            this.__Level = Mathf.Max(1, PlayerPrefs.GetInt("BDLevelNum"));
            this.__Score = Mathf.Max(0, PlayerPrefs.GetInt("BDLevelScore"));
            this._OneKill = Mathf.Max(0, PlayerPrefs.GetInt("BDOneKill"));
            this.AllKill = Mathf.Max(0, PlayerPrefs.GetInt("BDAllKill"));
            this.YYCount = Mathf.Max(0, PlayerPrefs.GetInt("BDYYCount"));
            this.NBClick = Mathf.Max(0, PlayerPrefs.GetInt("BBClick"));
            this._Highest = Mathf.Max(0, PlayerPrefs.GetInt("BDHigh"));
        }
        else
        {
            this.__Level = 1;
            this.__Score = 0;
        }
    }
    /// <summary>
    /// 加载账号信息
    /// </summary>
    /// <param name="_OnLoadStart"></param>
    /// <returns>本身（支持链式调用）</returns>
    public NBSaving LoadWeb(UnityAction _OnLoadStart)
    {
        // The account answers later: until then the local save fills the fields and bags.
        LocalLoad();
        if (ACC == null)
            return this;

        BBase.AddLog("[BDAcc]:Start Load AccInfo");
        // When the account load ends, mOnLoadFinished, which WaitLoad sets, fires only after the
        // local fields and bags hold the account's values.
        ACC.LOAD(_OnLoadStart)
            .OnLoadFinish((_info, _err) =>
            {
                BBase.AddLog("[ACC LOAD]: " + _err);
                if (ACC.BAG == null)
                {
                    // The account gave nothing back: it takes the local save read above.
                    ACC.INFO.level = this.__Level;
                    ACC.INFO.score = this.__Score;
                    ACC.INFO.coin = this.Coin;
                    ACC.BAG = bag;
                    ACC.BOXBAG = boxBag;
                }
                this.__Level = ACC.INFO.level;
                this.__Score = ACC.INFO.score;
                this.Coin = ACC.INFO.coin;
                bag = ACC.BAG;
                boxBag = ACC.BOXBAG;
                if (mOnLoadFinished != null)
                    mOnLoadFinished();
                BBase.AddLog("[BDAcc]:Success");
            });

        return this;
    }

    public void LocalLoad()
    {
        // loadFinish is false while reading and true afterwards, which the data controller's
        // LoadFinish checks.
        loadFinish = false;

        this.__Level = PlayerPrefs.GetInt("NBLevelNum",1);
        this.__Score = PlayerPrefs.GetInt("NBLevelScore", 0);
        this.Coin = PlayerPrefs.GetInt("NBCoin", 0);
        this._OneKill = PlayerPrefs.GetInt("NBOneKill", 0);
        this.AllKill = PlayerPrefs.GetInt("NBAllKill", 0);
        this._Highest = PlayerPrefs.GetInt("NBHigh", 0);
        this.NBClick = PlayerPrefs.GetInt("NBClick", 0);

        // The bag string is split on ';'; the box bag has its own parser.
        bag = BDItemGroup.CreateFromStr(PlayerPrefs.GetString("NBBag", string.Empty), ';');
        boxBag = NBBoxGroup.CreateByString(PlayerPrefs.GetString("NBBoxBag", string.Empty));
        loadFinish = true;
    }
    public bool loadFinish;
    /// <summary>
    /// Chain this after LoadWeb: if the account has already loaded, the callback runs now;
    /// otherwise it is stored for LoadWeb's finish handler. Only one callback is kept, so a later
    /// call replaces an earlier one.
    /// </summary>
    public NBSaving WaitLoad(UnityAction _callback)
    {
        if (ACC.Loaded && _callback != null)
        {
            _callback();
            return this;
        }

        mOnLoadFinished = _callback;
        return this;
    }

    public void AddBag(BDItemGroup _items)
    {
        bag.AddItem(_items);
    }
    /// <summary>
    /// 保存账号信息
    /// </summary>
    /// <param name="_OnSaveStart"></param>
    public void Save(UnityAction _OnSaveStart)
    {
        // Pushes coins into ACC.INFO, starts the account save, and writes the same PlayerPrefs
        // keys as LocalSave apart from NBBoxBag.
        ACC.INFO.coin = this.Coin;
        ACC.SAVE(_OnSaveStart).OnSaveFinished(() =>
        {
            if (mOnSaveFinished != null)
                mOnSaveFinished();
        });
        PlayerPrefs.SetInt("NBLevelNum", this.__Level);
        PlayerPrefs.SetInt("NBLevelScore", this.__Score);
        PlayerPrefs.SetInt("NBCoin", this.Coin);
        PlayerPrefs.SetInt("NBOneKill", this._OneKill);
        PlayerPrefs.SetInt("NBAllKill", this.AllKill);
        PlayerPrefs.SetInt("NBHigh", this._Highest);
        PlayerPrefs.SetInt("NBClick", this.NBClick);
        PlayerPrefs.SetString("NBBag", bag.ToString());
        PlayerPrefs.Save();
    }

    public void LocalSave()
    {
        PlayerPrefs.SetInt("NBLevelNum", this.__Level);
        PlayerPrefs.SetInt("NBLevelScore", this.__Score);
        PlayerPrefs.SetInt("NBCoin", this.Coin);
        PlayerPrefs.SetInt("NBOneKill", this._OneKill);
        PlayerPrefs.SetInt("NBAllKill", this.AllKill);
        PlayerPrefs.SetInt("NBHigh", this._Highest);
        PlayerPrefs.SetInt("NBClick", this.NBClick);
        PlayerPrefs.SetString("NBBag", bag.ToString());
        PlayerPrefs.SetString("NBBoxBag", boxBag.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Runs the callback at once if the account save has finished; otherwise it stores the callback
    /// for Save's finish handler.
    /// </summary>
    private void WaitSave(UnityAction _callback)
    {
        if (ACC.Saved && _callback != null)
        {
            _callback();
            return;
        }

        mOnSaveFinished = _callback;
    }
    //------------ClearData------------//

    /// <summary>
    /// 清除游戏数据
    /// </summary>
    public void ClearData()
    {
        // DeleteAll removes every PlayerPrefs key, not only the NB ones; LocalLoad then refills
        // the fields with its defaults.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        LocalLoad();
    }

    /// <summary>
    /// Loads from the account when the data controller is online, otherwise from PlayerPrefs.
    /// </summary>
    public void Load()
    {
        if (Online)
            LoadWeb(null);
        else
            LocalLoad();
    }

    public void Save()
    {
        if (Online)
            Save(null);
        else
            LocalSave();
    }

    /// <summary>
    /// A new game from level 1; coins and bags are kept.
    /// </summary>
    public void RestartGame()
    {
        Level = 1;
        Score = 0;
        Save();
    }

    bool Online
    {
        get
        {
            // Counts as offline when this GameObject has no NBGameDataController.
            NBGameDataController ctl = GetComponent<NBGameDataController>();
            return ctl != null && ctl.correctNet;
        }
    }
}
