/*
 * Plain row types for the game's data tables, each an IFRoot with one public field per value and
 * no behaviour of its own. Links between tables are held as integer ids, such as GiftID, which
 * IFGift rows carry as well.
 */
using SELSATIX;
using SELSATIX.Web;
using System;
using UnityEngine;

// 兑换商品基础数据
[Serializable]
public class IFExchangeOrder : IFRoot
{
    public int ID;//ID 欧气掉率=101，数值=102
    public int Viplv;//VIP专属档位获取道具界面需求
    public int Diamond;//道具需要兑换的数量
    public int Gold;
    public int Fuel;
}


// 购买商品基础数据
[Serializable]
public class IFMarkGoods : IFRoot
{
    public string IdentityID;
    public int GoodsType;
    public int GoodsId;
    public string GoodsName;
    public int Cost;
    public int ExchangeValue;
    public string Res;
}

// 成就界面工作表
[Serializable]
public class IFAchievement : IFRoot
{
    public int ID;      //编号
    public string Name; //文本	
    public int Type; //成就类型	
    public string Desc; //成就描述	
    public int Next; //升级历史成就	
    public int ConditionValue; //成就达成条件值	
    public string Res; //成就图片资源名称	
    public int GiftID;//奖励ID
    public int CollectionType;//成就领取方式
}


// 每日界面工作表
[Serializable]
public class IFDaily : IFRoot
{
    public int ID;      //编号
    public string Name; //文本	
    public int Type; //成就类型	
    public string Desc; //成就描述	
    public int ConditionValue; //成就达成条件值	
    public int Grade; //阶段	
    public string Res; //成就图片资源名称
    public int GiftID;//奖励ID
    public int CollectionType;//成就领取方式
}

// 成就奖品工作表
[Serializable]
public class IFGift : IFRoot
{
    public int ID;      //编号
    public int GiftID;  //成就表里送的GiftID
    public string ItemGroup; //送的物品组
    public string Odds; //成功率组
}

[Serializable]
public class IFOutlineData : IFRoot
{
    public int ID;      //编号
    public int OutlineMapID;  //场景地图ID
    public int OutlineMapLevel; //关卡等级：99999	
    public int NextLevel;   //下一关关卡ID
    public int UnlockType;  //上一关要求
    public int UnlockCondition; //上一关ID
    public int UnlockFightID;//战斗力
    public int FightingTime;   //战斗模拟时间
    public string VipSubTimeCoefficient;//vip减少百分比
    public int FinishFightCostPerMinute;//加速所需意指
    public int FightingCost;//挑战关卡所消耗的典值
    public int GiftID;//赠送GiftID
}
[Serializable]
public class IShopItemData : IFRoot
{
    public int ID;//id
    public int ShopType;//商房分类
    public int ItemID;//物品编号
    public int CurrencyType;//货币类型
    public int UnitPrice;//单价


}

[Serializable]
public class ILeaderBoardGiftInfo : IFRoot
{
    public int ID;                          //ID
    public int Rank;                        //排名
    public int RankingGiftID;               //排名奖赠送GiftID
    public int CombatPointGiftID;           //战斗力赠送GiftID
    public int KillingCountGiftID;          //击杀数赠送GiftID
}
public class IFEventInfo : IFRoot
{
    public int ID;
    public int EventType;
    public int EventActiveType;
    public string Desc;
    public string SoundRes;
    public string CharacterRes;
    public int NextEventID;
}
public class IFEventStepInfo : IFRoot
{
    public int ID;
    public int EventType;
    public int EventID;
    public int StepID;
    public string Conversations;

}
public class IFFightManualInfo : IFRoot
{
    public int ID;
    public string ManualTitle;
    public string ManualDesc;
}
public class IFYdmmInfo : IFRoot
{
    public int ID;
    public string Name;
    public string PayCode;
}
