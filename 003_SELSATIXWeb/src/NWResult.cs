/*
 * Carries the outcome of a server call: an error code, a log, and a result payload stored as
 * Base64 of its UTF-8 text. SetResult encodes the payload and ResultText decodes it. ToString and
 * FromString convert the whole object to and from line-split text through NLIni and NLSerialer.
 */
using System;
using System.Text;
using SELSATIX;

namespace SELSATIX.Web {
/// <summary>
/// 返回结果
/// </summary>
[System.Serializable]
public class NWResult
{
    public 	int 	Error;      // 0 成功
    public string 	Result;     // JSON结果
    public string   Log;        // 服务器错误日志
    public string 	Debug;      // 调试信息
    public float    Delay;      // 调用延时
    public string 	From;       // 来自服务器的错误信息

#region 结果处理
    public bool Success
    {
        get
        {
            // Zero is the only success code, and any other value, negative included, counts as
            // failure.
            return (Error == 0);
        }
    }

    public string ResultText
    {
        get
        {
            // Decodes through NWBase64, so Result must hold Base64 as SetResult writes it.
            return NWBase64.Base64Decrypt(Result);
        }
    }

    public NWResult() {}
    
    public NWResult(string _result)
    {
        SetResult(0, "", _result);
    }

    public NWResult(int _err, string _log)
    {
        SetResult(_err, _log, "");
    }

    public NWResult(int _err, string _log, string _result)
    {
        SetResult(_err, _log, _result);
    }

    /// <summary>
    /// 设置返回结果
    /// </summary>
    public void SetResult(int _err, string _log, string _result)
    {
        Error  = _err;
        // Result holds Base64 text, never the raw string, and an empty result encodes to an empty
        // string.
        Result = NWBase64.Base64Encrypt(_result);
        Log    = _log;
    }

    public override string ToString()
    {
        NLIni _ini = NLSerialer.Serial(this);
        // Newline is the line separator here, so FromString must be given the same separator to
        // read the text back.
        return _ini.ToString('\n');
    }

    public static NWResult FromString(string _initext, char _linesplite)
    {
        NLIni _ini = new NLIni(_initext, _linesplite);
        if (_ini != null)
        {
            return NLSerialer.DeSerial<NWResult>(_ini);
        }

        return null;
    }

#endregion
}

/// <summary>
/// Base64 加密解密
/// </summary>
///<example>
///    NWResult _r = new NWResult(0, "", "返回相应的信息");
/// //加密
/// _r.Result = NWBase64.Base64Encrypt("返回相应的信息");
/// //解密
/// string _text = NWBase64.Base64Decrypt(_r.Result);
///</example>
public class NWBase64
{
	//加密的函数：将字符串按UTF8编码转换为Base64字符串
	public static string Base64Encrypt(string str)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(str);
		return Convert.ToBase64String(bytes);
	}
	
	//解密的函数：将Base64字符串按UTF8解码为字符串
	public static string Base64Decrypt(string str)
	{
		byte[] bytes = Convert.FromBase64String(str);
		return Encoding.UTF8.GetString(bytes);
	}
}

}
