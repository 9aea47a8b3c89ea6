/*
 * Declares shared web-loading types: a load callback with a success flag and text, enums for
 * network type and connection state, and a per-URL result callback.
 */
using UnityEngine;
using SELSATIX.Web;

public delegate void CALLBACKWebLoad(bool _success, string _text);

// 网络网络接口状态
public enum ICNetState { 
    wsNone,
    wsWIFI,
    wsMobile,
}

// 网页连接状态
public enum ICWebState
{
    plNone,             // 未知状态
    plLoading,          // 正在下载
    plSuccess,          // 成功

    /// <summary>
    /// Every failure state is negative, so a value below zero always marks a failure.
    /// </summary>
    plFaild = -1,            // 平台失败
    plParamErr = -2,            // 参数错误
    plNoPlatFormInfo = -3,          // 未进行初始  
    plNoURL = -4,              // 无URL  
    plTimeOver = -10,               // 超时  
    plCancel = -11,              // 手工取消
}

public delegate void ICWebCallBack(string url, NWResult result);
