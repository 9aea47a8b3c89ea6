/*
 * Declares combat contracts and codes: attribute modes, target modes and types, and annex
 * attribute codes. IOwner joins the combat, mount and owner-request interfaces, so one object
 * answers target queries, attack and defence lookups, hit checks and mount lookups.
 */
using UnityEngine;
using System;

public interface IRegisteredComponent
{
    System.Type GetRegisteredComponentBaseClassType();
}

public delegate void MCPropertyEvent();

public interface ICloser
{
    void RequestClose();

    GameObject CloseGO { get; }
}

public enum NCATTMode
{
    cmAtt,      // 固定值
    cmPercent,  // 原始百分比,负数代表减少
    cmFixed,    // 操作后的百分比,负数代表减少
    /// <summary>
    /// cmPure is set apart at 0x09 rather than following the first three modes at 0 to 2.
    /// </summary>
    cmPure = 0x09,
}

/// <summary>
/// 目标模式
/// </summary>
public enum NCTargetMode
{
    /// <summary>
    /// With tmCurrent at -1, tmTopest gets 0 and the other modes count up from there.
    /// </summary>
    tmCurrent = -1, // 当前分配的目标,
    tmTopest, //最大攻击力
    tmAny,
    tmNearest, // 最近的
    tmFarest, // 最远的
    tmStongeast, // 最强的
    tmWeekeast, // 最弱的
}

/// <summary>
/// 攻击的目标类型
/// </summary>
public enum NCTargetType
{
    ttTarget, // 目标
    ttPosition,// 位置
}

public enum NCAnnexType
{
    atNULL = 0,
    ms = 1,
    hs = 2,
    hp = 11,
    rehp = 12,
    ep = 21,
    rep = 22,
    att = 51,
    crt = 52,
    cmt = 53,
    hrh = 58,
    denf = 71,
    dodg = 72,
    brier = 75,
    mf = 99,
    lhp = 201,

    /// <summary>
    /// The extended codes add this 1000 offset to a base code, for example hp 11 becomes HP 1011
    /// and att 51 becomes ATT 1051, but CYC 1002 sits where hs 2 would map, and lhp 201 has no
    /// extended code.
    /// </summary>
    etExtend = 1000,
    MS = 1001,
    CYC = 1002,
    HP = 1011,
    REHP = 1012,
    EP = 1021,
    REP = 1022,
    ATT = 1051,
    CRT = 1052,
    CMT = 1053,
    HRH = 1058,
    DD = 1071,
    DG = 1072,
    BR = 1075,
    MF = 1099,
}

public interface ICombatOwner
{
    NCamp.CampType OwerCamp { get; }

    bool OwerLived { get; }

    ICombatOwner Owner { get; }

    /// <summary>
    /// These property names match those of a Unity Component, so a MonoBehaviour satisfies them
    /// with its inherited members.
    /// </summary>
    GameObject gameObject { get; }

    Transform transform { get; }

    void QueryTarget(NCTargetMode _tm, NCTargetType _tt);

    GameObject TargetGO { get; }

    float CombatSkin { get; }

    NCATT QueryATT(NCAttData _attinfo);

    NCDenf QueryDenf();

    bool QueryHitSome(MCHurt _hurt, ICombatOwner _who);

    bool QueryHitedFrom(MCHurt _hurt, ICombatOwner _who);
}

public interface IMountOwner
{
    Transform GetMount(NMountType _mt);
}

public interface IOwerRequest
{
    ICombatOwner GetOwer();
}

public interface IOwner : ICombatOwner, IMountOwner, IOwerRequest
{
    Transform GetTargetMount(NMountType _mt);

    Renderer GetRender();
}
