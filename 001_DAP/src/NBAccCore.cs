/*
 * Loads and saves one player's account record through the project's web request layer. LOAD sends
 * an "AccInfo" request, and OnLoaded stores the reply for DecodeResult. DecodeResult parses the
 * reply, fills INFO, rebuilds BAG and BOXBAG from their string fields, and then invokes the
 * registered load callback with INFO and a status string. SAVE writes the bags back into INFO and
 * sends the fields as an "AccInfoUpdate" request. The save callback fires only when the server
 * reports success. Register callbacks with OnLoadFinish and OnSaveFinished before the reply
 * arrives, since each keeps only the latest one.
 */
using UnityEngine;
using System;
using SELSATIX;
using SELSATIX.Web;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

[Serializable]
/// <summary>
/// 角色状态结构
/// </summary>
public class NBAccountInfo : IFRoot
{
    /// <summary>
    /// ID
    /// </summary>
    public string id;
    /// <summary>
    /// 账号
    /// </summary>
    public string account;
    /// <summary>
    /// 昵称
    /// </summary>
    public string nick;
    /// <summary>
    /// 等级
    /// </summary>
    public int level;
    /// <summary>
    /// 经验值
    /// </summary>
    public int exp;
    /// <summary>
    /// 积分
    /// </summary>
    public int score;
    /// <summary>
    /// 钻石
    /// </summary>
    public int coin;
    /// <summary>
    /// 抓娃娃币
    /// </summary>
    public string saving;
    /// <summary>
    /// 背包状态
    /// </summary>
    public string bag;
    /// <summary>
    /// 宝箱背包
    /// </summary>
    public string boxbag;

}

/// <summary>
/// 账户核心
/// </summary>
public class NBAcc : MonoBehaviour
{
    /// <summary>
    /// 账户
    /// </summary>
    public string Account;
    /// <summary>
    /// 账户信息
    /// </summary>
    public NBAccountInfo INFO;
    /// <summary>
    /// 物品背包
    /// </summary>
    public BDItemGroup BAG;
    /// <summary>
    /// 宝箱背包
    /// </summary>
    public NBBoxGroup BOXBAG;
    /// <summary>
    /// 当前状态 已加载
    /// </summary>
    public bool Loaded;
    /// <summary>
    /// 保存成功
    /// </summary>
    public bool Saved;
    /// <summary>
    /// 错误提示
    /// </summary>
    private string _ERR;
    /// <summary>
    /// 读取完成回调
    /// </summary>
    private UnityAction<NBAccountInfo, string> mOnLoaded;
    /// <summary>
    /// 保存完成回调
    /// </summary>
    private UnityAction mOnSaved;
    //解析结果
    private NWResult __RESULT;

    /// <summary>
    /// Returns this so it can be chained with LOAD, and a later call replaces the earlier callback.
    /// </summary>
    public NBAcc OnLoadFinish(UnityAction<NBAccountInfo, string> _callback)
    {
        this.mOnLoaded = _callback;
        return this;
    }

    private void Awake()
    {
        // The account is read once here, so a later change in the web center is not picked up.
        Account = ICWebCenter.CENTER.ACC;//获取本机账号
    }

    /// <summary>
    /// 读取账户数据
    /// </summary>
    public NBAcc LOAD(UnityAction _OnLoadStart)
    {
        // Reset so anyone polling Loaded sees false until LoadCallBack runs, even if the request
        // fails.
        Loaded = false;
        if(_OnLoadStart!=null)
        {
            _OnLoadStart();
        }
        ICWebRequester req = new ICWebRequester("AccInfo", OnLoaded, gameObject);
        ICWebCenter.Request(req);
        return this;
    }

    private void LoadCallBack()
    {
        Loaded = true;
        if(mOnLoaded!=null)
        {
            mOnLoaded(INFO, _ERR);
        }
    }

    private void OnLoaded(string url ,NWResult result)
    {
        __RESULT = result;
        // Invoke looks methods up by name, so renaming DecodeResult or LoadCallBack breaks this
        // without a compile error.
        Invoke("DecodeResult", 0);
    }

    private void DecodeResult()
    {
        if (__RESULT == null) 
        {
            // INFO and the bags keep their previous values, and the callback receives "NoResult".
            _ERR = "NoResult";
            Invoke("LoadCallBack", 0);
            return;
        }
            
        // A successful reply of two or fewer characters counts as a failure and reports the
        // result's Log.
        if (__RESULT.Success && !string.IsNullOrEmpty(__RESULT.ResultText) && __RESULT.ResultText.Length > 2)
        {
            NLIni ini = new NLIni(__RESULT.ResultText, '\n');
            // The reply is newline-separated key/value text, and its "info" entry is Base64 text
            // holding a second set of fields that the serializer maps onto NBAccountInfo.
            ini = new NLIni(NWBase64.Base64Decrypt(ini["info"]), '\n');
            INFO = NLSerialer.DeSerial<NBAccountInfo>(ini);
            BAG = BDItemGroup.CreateFromStr(INFO.bag);
            BOXBAG = NBBoxGroup.CreateByString(INFO.boxbag);
            // Callbacks can tell success apart only by this exact string, because on failure the
            // server Log takes its place.
            _ERR = "Success";
            Invoke("LoadCallBack", 0);
        }
        else
        {
            _ERR = __RESULT.Log;
            Invoke("LoadCallBack", 0);
        }
    }

    /// <summary>
    /// 保存账户数据
    /// </summary>
    public NBAcc SAVE(UnityAction _OnStartSave)
    {
        // Needs INFO, BAG and BOXBAG to be set, which a successful load does, so the sent strings
        // match the current bag contents.
        INFO.bag = BAG.ToString();
        INFO.boxbag = BOXBAG.ToString();
        if (_OnStartSave != null)
        {
            _OnStartSave();
        }
        // Arguments after gameObject are name/value pairs, and id, account and nick are not sent.
        ICWebRequester req = new ICWebRequester("AccInfoUpdate", OnSaved, gameObject,
            "_level", INFO.level.ToString(),
            "_exp", INFO.exp.ToString(),
            "_score", INFO.score.ToString(),
            "_coin", INFO.coin.ToString(),
            "_saving", INFO.saving,
            "_bag", INFO.bag,
            "_boxBag", INFO.boxbag
        );
        ICWebCenter.Request(req);
        return this;
    }

    private void OnSaved(string url, NWResult result)
    {
        // On failure nothing is reported and no callback runs.
        if (result.Success)
        {
            SaveCallBack();
        }
    }

    private void SaveCallBack()
    {
        Saved = true;
        if (mOnSaved != null)
        {
            mOnSaved();
        }
    }

    public NBAcc OnSaveFinished(UnityAction _OnFinishSave)
    {
        this.mOnSaved = _OnFinishSave;
        return this;
    }
}
