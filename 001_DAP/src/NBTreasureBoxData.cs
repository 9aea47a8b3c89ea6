/*
 * Holds treasure-box definitions keyed by id, filled from a server reply that
 * NWBase64.Base64Decrypt decodes before the base class's Load parses it, and loads box icon
 * sprites from Resources.
 */
using UnityEngine;
using NL.CMData;
using SELSATIX.Web;
using System;

public class NBTreasureBoxData : BCInfo<NITreasureBox> {
    public static NBTreasureBoxData Instance;

    public string treasureBoxSpritePath = "bTBox/";
    
    protected override void Awake() {
        if (Instance != null) {
            Destroy(gameObject);
        }
        else {
            Instance = this;
        }

        base.Awake();
    }

    public Sprite GetBoxIconSprite(string _icon) {
        // For icon "a1" this loads the Resources path "bTBox/a1".
        return Resources.Load<Sprite>(String.Format("{0}{1}", treasureBoxSpritePath, _icon));
    }

    public void RequestProp() {
        // Nothing is requested when no web center exists.
        if (ICWebCenter.CENTER != null) {
            ICWebCenter.Request(new ICWebRequester("RequestProp", new ICWebCallBack(CallBack_RequestProp), gameObject, new string[0]));
        }
    }

    void CallBack_RequestProp(string _url, NWResult _resule) {
        string result = NWBase64.Base64Decrypt(_resule.Result);
        Load(result, true);
    }

    public NITreasureBox GetBoxInfoById(string _id) {
        return this[_id];
    }
}
