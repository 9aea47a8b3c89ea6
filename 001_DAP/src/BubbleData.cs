/*
 * Bubble property table loaded through IData from the Data/BubbleData text resource and looked up
 * by numeric id.
 */
using UnityEngine;
using UnityEngine.UI;

public class BubbleData : IData
{
    private static BubbleData _instance;                                        // 单例实例
    private static string dataName = string.Empty;

    public static BubbleData Instance                                        // 单例实现
    {
        get
        {                                                    // 当单例为空，初始化实例对象
            // The first access creates and loads the table. It also stores dataName so that
            // Refresh later reloads the same resource.
            if (_instance == null)
            {
                _instance = new BubbleData();
                dataName = "Data/BubbleData";
                _instance.InitData(dataName);
            }
            return _instance;
        }
    }

    public void Refresh()                                                           // 数据刷新
    {
        InitData(dataName);
    }

    public string GetSpriteName(int id)
    {
        return GetProperty("SpriteName", id);
    }

    public int GetSingleScore(int id)
    {
        string score = GetProperty("SingleScore", id);
        // GetProperty returns an empty string for an unknown id or column, and int.Parse throws a
        // FormatException on that.
        return int.Parse(score);
    }

}
