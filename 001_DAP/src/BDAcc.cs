/*
 * Fetches the player's account record from the web service, decodes it into BIAccountInfo and an
 * item bag, and posts changes back. LOAD sends the request and WaitLoad registers the handler;
 * since the reply arrives later, LOAD().WaitLoad(...) works as a chain. The reply is stored in
 * OnLoaded and decoded later through Invoke. CallBack then sets Loaded and reports the info with
 * an error or status string.
 */
using UnityEngine;
using UnityEngine.Events;
using SELSATIX;
using SELSATIX.Web;

[System.Serializable]
public class BIAccountInfo : IFRoot
{
    public string id;
    public string account;
    public string nick;
    public int level;
    public int exp;
    public int score;
    public string saving;
    public string bag;
}

[System.Serializable]
public class BDAcc : MonoBehaviour
{
    public string Account;
    public BIAccountInfo INFO;
    public BDItemGroup BAG;
    public bool Loaded = false;
    private string _ERR;

    /// <summary>
    /// Keeps a single handler; a later call replaces it.
    /// </summary>
    public BDAcc WaitLoad(UnityAction<BIAccountInfo, string> _callback)
    {
        mOnLoaded = _callback;
        return this;
    }

    void Awake()
    {
        Account = ICWebCenter.CENTER.ACC;
    }

    public BDAcc LOAD()
    {
        Loaded = false;

        ICWebRequester _req = new ICWebRequester(
            "AccInfo"
            , new ICWebCallBack(OnLoaded)
            , this.gameObject
            , new string[0]
            );

        ICWebCenter.Request(_req);

        return this;
    }

    /// <summary>
    /// Loaded becomes true on success and failure alike, so it means the request finished. _ERR is
    /// "Success" only after a good decode.
    /// </summary>
    void CallBack()
    {
        Loaded = true;
        if (mOnLoaded != null)
            mOnLoaded(this.INFO, _ERR);
    }

    UnityAction<BIAccountInfo, string> mOnLoaded;

    NWResult __RESULT;
    void OnLoaded(string url, NWResult result)
    {
        __RESULT = result;

        Invoke("DecodeResult", 0);
    }

    /// <summary>
    /// The response text is parsed as newline-separated entries. Its "info" entry is
    /// Base64-decoded, parsed again and deserialized. The bag string inside is split on ';' into
    /// BDItemGroup. Replies of two characters or fewer count as failures.
    /// </summary>
    void DecodeResult()
    {
        if (__RESULT == null)
        {
            _ERR = "NoResult";
            Invoke("CallBack", 0);
            return;
        }

        if (__RESULT.Success && !string.IsNullOrEmpty(__RESULT.ResultText) && __RESULT.ResultText.Length > 2)
        {
            NLIni _ini = new NLIni(__RESULT.ResultText, '\n');

            string _infoStr = NWBase64.Base64Decrypt(_ini["info"]);
            _ini = new NLIni(_infoStr, '\n');
            INFO = NLSerialer.DeSerial<BIAccountInfo>(_ini);

            string _items = INFO.bag;
            BAG = BDItemGroup.CreateFromStr(_items, ';');

            _ERR = "Success";
            Invoke("CallBack", 0);
        }
        else
        {
            _ERR = __RESULT.Log;
            Invoke("CallBack", 0);
        }
    }

    /// <summary>
    /// Writes the bag back into INFO first, then sends name/value pairs in alternating order, with
    /// no callback.
    /// </summary>
    public BDAcc SAVE()
    {
        INFO.bag = BAG.ToString();

        ICWebRequester _req = new ICWebRequester(
            "AccInfoUpdate"
            , null
            , this.gameObject
            , new string[]
            {
                "_level",INFO.level.ToString()
                , "_exp",INFO.exp.ToString()
                , "_score",INFO.score.ToString()
                , "_saving",INFO.saving
                , "_bag"   ,INFO.bag
            }
        );

        ICWebCenter.Request(_req);

        return this;
    }
}
