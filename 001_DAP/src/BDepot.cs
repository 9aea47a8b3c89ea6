/*
 * Keeps the item table as a scene-wide singleton and serves lookups by id and display assets by
 * quality. On Start it sends a 'RequestProp' request to the web center. The reply is
 * Base64-decoded and passed to Load with the clean flag set.
 */
using SELSATIX.Web;
using UnityEngine;
using UnityEngine.Events;

public class BDepot : BCInfo<BDItemInfo>
{
    public static BDepot s_Instance;

    [Header("物品品质颜色")]
    public Color[] ItemQualityColor;

    [Header("物品品质边框")]
    public Sprite[] ItemQualityFrame;

    [Header("资源加载路径")]
    public string Path_Icon_Currence = "Data/Item/Currence/Icon";
    public string Path_Icon_Ability = "Data/Item/Ability/Icon";
    public string Path_Icon_Store = "Data/Item/Store/Icon";

    UnityAction CallBack_UseItem;


    protected override void Awake()
    {
        // Set before base.Awake so that code run during base setup can already reach the
        // singleton.
        s_Instance = this;
        base.Awake();
    }
    protected override void Start()
    {
        base.Start();
        RequestProp();
    }

    public void RequestProp()
    {
        // Without a web center no request is made, and the table keeps whatever it already holds.
        if (ICWebCenter.CENTER != null)
        {
            ICWebCenter.Request(new ICWebRequester("RequestProp", CallBack_RequestProp, gameObject));
        }
    }
    void CallBack_RequestProp(string _url, NWResult _resule)
    {
        string result = NWBase64.Base64Decrypt(_resule.Result);
        Load(result, true);
    }

    public Color GetItemColorByQuality(int _Q)
    {
        if (_Q < 0)
        {
            return Color.white;
        }
        if (ItemQualityColor.Length <= 0)
        {
            return Color.white;
        }
        // A quality past the end falls back to entry 0: with three colours, quality 5 gives the
        // first colour.
        _Q = (_Q >= ItemQualityColor.Length) ? 0 : _Q;
        return ItemQualityColor[_Q];
    }

    public Sprite GetItemFreamByQuality(int _Q)
    {
        // Out-of-range qualities use frame 0, so the array needs at least one frame.
        if (_Q < 0 || _Q >= ItemQualityFrame.Length)
        {
            return ItemQualityFrame[0];
        }

        return ItemQualityFrame[_Q];
    }

    public BDItemInfo GetItemInfoById(string _id)
    {
        return this[_id];
    }

    public void UseItem(string _id, UnityAction _callBack = null)
    {
        CallBack_UseItem = _callBack;
        GetItemInfoById(_id).UseItem();
    }
}
