/*
 * Layout text table loaded through IData from the Data/BubbleLayoutData resource, giving each id's
 * Data and Des columns.
 */
using UnityEngine;
using UnityEngine.UI;

public class BubbleLayoutData : IData
{
    private static BubbleLayoutData _instance;                                        // 单例实例
    private static string dataName = string.Empty;

    public static BubbleLayoutData Instance                                        // 单例实现
    {
        get
        {                                                    // 当单例为空，初始化实例对象
            if (_instance == null)
            {
                _instance = new BubbleLayoutData();
                dataName = "Data/BubbleLayoutData";
                _instance.InitData(dataName);
            }
            return _instance;
        }
    }

    public void Refresh()                                                           // 数据刷新
    {
        InitData(dataName);
    }

    /// <summary>
    /// Returns an empty string when the id or the column is missing, not null.
    /// </summary>
    public string GetData(int id)
    {
        return GetProperty("Data", id);
    }

    public string GetDes(int id)
    {
        return GetProperty("Des",id);
    }
}
