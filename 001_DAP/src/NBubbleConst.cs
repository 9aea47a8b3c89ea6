/// <summary>
/// Ordered from lowest to highest quality.
/// </summary>
public enum BBubbleQuality
{
    bqNormal,       // 普通
    bqFine,         // 精良
    bqExcellent,    // 优秀   
    bqRaer,         // 稀有
    bqUnique,       // 独特
    bqGod,          // 仅第神
};

/// <summary>
/// Starts at 1, so 0 is not a valid clean type.
/// </summary>
public enum BBubleCleanType
{
    bctType = 1,
    bctQuality,
    bctALL,
}

/// <summary>
/// NBubbleItemInfoData 特有的
/// </summary>
public enum BCCharSplite
{
    csTab = 0,  // "\t"
    csComma,    // ","
}

/// <summary>
/// The identity group sits in the third byte; iiALL covers all three bytes.
/// </summary>
public enum BDItemIdentity
{
    iiNone,
    iiALL = 0xFFFFFF,

    //--Item--------------
    iiPersonal = 0x010000,                              // 个人身份

    //------------------------
    iiColonel = 0x020000 ,                              // 上校

    //------------------------
    iiMember = 0x030000 ,                               // 会员
}

/// <summary>
/// The third byte holds the major group, the second the subgroup, and the low byte the item.
/// </summary>
public enum BDItemType
{
    itNone,         // 未定义

    itALL = 0xFFFFFF,

    //--Item(大项)
    itItem = 0x010000,                              // 道具项

    /// <summary>
    /// 0x010100, the currency subgroup under itItem.
    /// </summary>
    itCurrence = itItem | 0x000100,                 // 货币
    /// <summary>
    /// 0x010101; itCoin is 0x010102.
    /// </summary>
    itDiamond = itCurrence | 0x000001,              // 钻石
    itCoin = itCurrence | 0x000002,                 // 金币

    /// <summary>
    /// 0x010104, so cards fall inside the currency subgroup.
    /// </summary>
    itCard = itCurrence | 0x000004,                 // 卡牌

    //--Functional(大项)
    itFuncational = 0x020000,                       // 功能道具

    /// <summary>
    /// 0x020001 under the functional group; itAbility is 0x020002.
    /// </summary>
    itEffect =      itFuncational | 0x000001,       // 效果
    itAbility =     itFuncational | 0x000002,       // 功能
}

/// <summary>
/// The return value reports whether the item use went through.
/// </summary>
public delegate bool CallBackItemUse(BDItem _item);
