using UnityEngine;

/// <summary>
/// Game-wide log: each line goes to the debug log and to the on-screen log panel when one exists.
/// </summary>
public static class BBase
{
    public static void AddLog(string _log)
    {
        Debug.Log(_log);
        BLoger loger = Object.FindObjectOfType<BLoger>();
        if (loger != null)
        {
            loger.Add(_log);
        }
    }
}

/// <summary>
/// Debug log with a kind; errors go to the error log.
/// </summary>
public static class BDebug
{
    public enum DebugType
    {
        dtLog,
        dtError,
        dtSuccess,
    }

    public static void Log(DebugType _type, int _level, string _log, GameObject _from)
    {
        if (_type == DebugType.dtError)
        {
            Debug.LogError(_log, _from);
        }
        else
        {
            Debug.Log(_log, _from);
        }
    }
}
