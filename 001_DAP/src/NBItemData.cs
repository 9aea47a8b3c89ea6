/*
 * Holds the item table keyed by string id. At Start, when a web center exists, it replaces the
 * table with one fetched from the web. It also maps item type strings and icon names to item types
 * and sprites.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using SELSATIX.Web;

public class NBItemData : BCInfo<NBItemInfo>
{
    /// <summary>
    /// 道具数据单例
    /// </summary>
    public static NBItemData s_Instance;

    public string bubbleItemSpritePath = "NewBubble/nbItem/";
    public string backFragmentSpritePath = "backf/";

    /// <summary>
    /// Destroy takes effect at the end of the frame, so base.Awake runs in both branches.
    /// </summary>
    protected override void Awake()
    {
        if (s_Instance != null)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
        else
        {
            s_Instance = this;
        }
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        RequestProp();
    }

    public static NBItemType GetItemType(string _id)
    {
        // Only BubbleItem and BubbleFragment are matched; any other type string maps to
        // itBackFragment.
        switch (s_Instance[_id].type)
        {
            case "BubbleItem":
                return NBItemType.itBubbleItem;
            case "BubbleFragment":
                return NBItemType.itBubbleFragment;
            default:
                return NBItemType.itBackFragment;
        }
    }

    public static NBItemType GetItemType(int _id)
    {
        // The int id is looked up by its decimal string, so 12 reads the entry "12".
        string strId = _id.ToString();
        switch (s_Instance[strId].type)
        {
            case "BubbleItem":
                return NBItemType.itBubbleItem;
            case "BubbleFragment":
                return NBItemType.itBubbleFragment;
            default:
                return NBItemType.itBackFragment;
        }
    }

    public static Sprite GetItemSprite(string _icon)
    {
        // The path already ends in a slash.
        return Resources.Load<Sprite>(string.Format("{0}{1}", s_Instance.bubbleItemSpritePath, _icon));
    }

    #region WebRequest
    public void RequestProp()
    {
        // When ICWebCenter.CENTER is absent, no request is sent and the current table stays.
        if (ICWebCenter.CENTER != null)
        {
            ICWebCenter.Request(
                new ICWebRequester(
                    "RequestProp",
                    CallBack_RequestProp,
                    this.gameObject
                )
            );
        }
    }

    void CallBack_RequestProp(string _url, NWResult _resule)
    {
        // A timed-out request reports failure: the table read before stays.
        if (!_resule.Success)
            return;
        // On success the reply is decoded with NWBase64.Base64Decrypt and loaded into the table
        // through the base Load.
        string strPropInfo = NWBase64.Base64Decrypt(_resule.Result);
        Load(strPropInfo, true);
    }
    #endregion

    //---------------NBItem---------------//
    public NBItemInfo GetItemInfoById(string _id)
    {
        return this[_id];
    }
}

