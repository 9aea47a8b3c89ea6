namespace NUI
{
    /// <summary>
    /// 窗口的对话框模式
    ///  undefined=0,
    ///  OK=1,
    ///  OKNO=3,
    ///  OKCancel=5,
    ///  OKNoCancel=7,
    /// </summary>
    public enum UIButtonsModel
    {
        /// <summary>
        /// Buttons are bit flags: Ok 1, No 2, Cancel 4; bmOkNoCancel is 1|2|4 = 7.
        /// </summary>
        bmNone = 0,
        bmOk = 1,
        bmOkNo = 3,
        bmOkCancel = 5,
        bmOkNoCancel = 7,
    }

    /// <summary>
    /// 关闭时的处理模式
    /// UICM_Undeine=0,	    // 未定义模式,程序不处理
    /// UICM_Disactive=1,	// 关闭时隐藏对应窗口的GameObject
    /// UICM_Destroy=3,     // 在摧毁窗口的Object
    /// UICM_ThisDisacitve=11,   // 只自身的Component
    /// UICM_ThisDestroy=12,   // 只自身的Component
    /// </summary>
    public enum UICloseModel
    {
        /// <summary>
        /// Values are explicit and not contiguous; keep them as they are when adding entries.
        /// </summary>
        cmNone,         // 未定义模式,程序不处理
        cmDisactive,    // 关闭时隐藏对应窗口的GameObject
        cmDestroyObject = 3,// 在摧毁窗口的Object
        cmDisableThis=11,   // 只自身的Component
        cmDestroyThis=12,   // 只自身的Component
    }

    /// <summary>
    /// 关闭条件
    /// </summary>
    public enum UICloseCall
    {
        ccNone,
        ccLife,
        ccPress,
        /// <summary>
        /// Set to 9 so that new conditions can fit below it.
        /// </summary>
        ccAny = 9,      // 任何关闭条件

    }

    public enum UIWindowResult
    {
        wrNone,
        /// <summary>
        /// Results start at 11, so the 0 of wrNone never matches a button.
        /// </summary>
        wrOK = 11,
        wrNo = 12,
        wrCancel = 13,
    }

    /// <summary>
    /// Raised with the window and the button result when it closes.
    /// </summary>
    public delegate void UIClosed(UIWindow _sender, UIWindowResult _result);
}
