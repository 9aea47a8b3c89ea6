/*
 * Describes one kind of item as read from a table row: names, prices, a type and a use identity.
 * Normalize turns the type and uidentity texts into enums, and the other members read those enums.
 * Typeof runs the checks, the label methods give display text, and IconMod loads a sprite from a
 * folder chosen by type. Icon paths come from BDepot.s_Instance, so that singleton must exist
 * before any path or icon is read.
 */
using System;
using UnityEngine;

[Serializable]
public class BDItemInfo : IFRoot
{
    public string  id;
    public string  name;
    public string  desc;
    public string  type;
    public string  icon;
    public string  uidentity;
    public string  uselevel;
    public int     rmbprice;
    public int     price;
    public int     sell;
    public int     overlay;
    public int     uselimit;

    public BDItemType itemType;
    public BDItemIdentity itemIdentity;

    /// <summary>
    /// Cache for IconMod. It stays null for types that are neither currency nor ability, so those
    /// repeat the type checks on every read.
    /// </summary>
    private Sprite mIconMod;

    public string CurrenceIconPath
    {
        get
        {
            return string.Format("{0}/{1}", BDepot.s_Instance.Path_Icon_Currence, icon);
        }
    }
    public string AbilityIconPath
    {
        get
        {
            return string.Format("{0}/{1}", BDepot.s_Instance.Path_Icon_Ability, icon);
        }
    }
    public Sprite IconMod
    {
        get
        {
            if(mIconMod == null)
            {
                if(Typeof(BDItemType.itCurrence))
                {
                    mIconMod = Resources.Load<Sprite>(CurrenceIconPath);
                }
                else if (Typeof(BDItemType.itAbility))
                {
                    mIconMod = Resources.Load<Sprite>(AbilityIconPath);
                }
            }

            return mIconMod;
        }
    }

    /// <summary>
    /// Empty texts map to the None values here because StringToIT and StringToII call ToLower on
    /// their argument.
    /// </summary>
    public override void Normalize()
    {
        base.Normalize();
        if(string.IsNullOrEmpty(type))
        {
            itemType = BDItemType.itNone;
        }
        else
        {
            itemType = BDItemInfo.StringToIT(type);
        }
        if(string.IsNullOrEmpty(uidentity))
        {
            itemIdentity = BDItemIdentity.iiNone;
        }
        else
        {
            itemIdentity = BDItemInfo.StringToII(uidentity);
        }
    }

    public bool Typeof(BDItemType _type)
    {
        int _InTypeB = (int)this.itemType;
        int _FindTypeB = (int)_type;

        // Bit test: true only when every bit of _type is set in itemType, so a type that holds
        // several flags matches each of them.
        return ((_InTypeB & _FindTypeB) == _FindTypeB) ? true : false;
    }

    public bool Typeof(BDItemIdentity _type)
    {
        int _InTypeB = (int)this.itemIdentity;
        int _FindTypeB = (int)_type;

        // Identities are values of the third byte, not bits: only the same value matches.
        return (_InTypeB == _FindTypeB) ? true : false;
    }

    public string GetItemEffectToString()
    {
        // Currency is tested first, so an item with both flags is labelled as currency.
        if (Typeof(BDItemType.itCurrence))
        {
            return "货币";
        }
        if (Typeof(BDItemType.itAbility))
        {
            return "道具";
        }
        return string.Empty;
    }

    public string GetItemUseIdentityToString()
    {
        if (Typeof(BDItemIdentity.iiPersonal))
        {
            return "个人";
        }
        if (Typeof(BDItemIdentity.iiColonel))
        {
            return "团长";
        }
        if (Typeof(BDItemIdentity.iiMember))
        {
            return "团员";
        }
        // Returned for iiALL, iiNone and any other value that matches none of the three above.
        return "所有";
    }

    public static BDItemType StringToIT(string _type)
    {
        // Case-insensitive; any text not listed maps to itNone.
        switch (_type.ToLower())
        {
            case "none":
                return BDItemType.itNone;
            case "all":
                return BDItemType.itALL;
            case "currence":
                return BDItemType.itCurrence;
            case "diamond":
                return BDItemType.itDiamond;
            case "coin":
                return BDItemType.itCoin;
            case "card":
                return BDItemType.itCard;
            case "ability":
                return BDItemType.itAbility;
            case "effect":
                return BDItemType.itEffect;
            case "funcational":
                return BDItemType.itFuncational;
        }
        return BDItemType.itNone;
    }

    public static BDItemIdentity StringToII(string _type)
    {
        switch (_type.ToLower())
        {
            case "none":
                return BDItemIdentity.iiNone;
            case "all":
                return BDItemIdentity.iiALL;
            case "personal":
                return BDItemIdentity.iiPersonal;
            case "colonel":
                return BDItemIdentity.iiColonel;
            case "member":
                return BDItemIdentity.iiMember;
        }
        return BDItemIdentity.iiNone;
    }

    public void UseItem()
    {
        // Compares the whole value rather than testing flags through Typeof, so a type that
        // combines several flags logs nothing.
        switch (itemType)
        {
            case BDItemType.itEffect:
                Debug.Log("使用了特效类物品");
                break;
            case BDItemType.itFuncational:
                Debug.Log("使用了功能类物品");
                break;
        }
    }
}
