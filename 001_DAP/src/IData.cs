/*
 * Base for the table classes above. It loads a comma-separated text resource whose first row holds
 * column names and whose first column holds row ids. It flattens the file into one Hashtable keyed
 * by "column_id", which GetProperty reads. Subclasses call InitData once before any lookup.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 数据加载类接口
/// </summary>
public class IData
{
    protected Hashtable DataTable;

    private int DataRow;                                                // 数据表的行数

    protected void InitData(string fileName)                            // 初始化加载数据
    {
        // The table is rebuilt on every call, so a refresh replaces the old entries instead of
        // merging with them.
        DataTable = new Hashtable();

        TextAsset ta = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        // Carriage returns are removed so that files with Windows line endings leave no "\r" at
        // the end of the last column.
        string strNormal = ta.text.Replace("\r", string.Empty);
        string[] lineArray = strNormal.Split('\n');
        string[][] valueArray = new string[lineArray.Length][];
        for (int i = 0; i < lineArray.Length; i++)
            valueArray[i] = lineArray[i].Split(',');                    // 拆分落单的值


        int rows = valueArray.Length;                                   // 总行数
        // The column count comes from the header row, so every data row needs at least that many
        // fields or the inner loop indexes past its end.
        int cols = valueArray[0].Length;                                // 总列数，取第一行

        DataRow = rows - 1;
        for (int i = 1; i < valueArray.Length; i++)
        {
            // A row with an empty first field is skipped and not counted. For example, a header,
            // three rows and a trailing newline split into five lines: DataRow starts at 4 and
            // ends at 3.
            if (valueArray[i][0] == "\n" || valueArray[i][0] == string.Empty)   // 找到最后一行
            {
                rows--;                                                 // 减去空行
                DataRow = rows - 1;
                continue;
            }

            string keyTable = valueArray[i][0].Trim();                  // 关键字保存 ： ID  数值
            for (int j = 1; j < cols; j++)
            {
                // The key joins the untrimmed header name with the trimmed id, for example
                // "SpriteName_12". Hashtable.Add throws if the same id appears twice.
                DataTable.Add(valueArray[0][j] + "_" + keyTable, valueArray[i][j]);
            }
        }



    }

    public int GetDataRow()
    {
        return DataRow;
    }

    protected virtual string GetProperty(string name, int id)               // 查找属性，可以虚拟关键字
    {
        return GetProperty(name, id.ToString());                            //调用基类方法,转为string
    }

    protected virtual string GetProperty(string name, string id)            // 查找属性，可以虚拟关键字
    {
        string key = name + "_" + id;                                       //拼接关键字串  id 

        if (DataTable.ContainsKey(key))
        {
            return DataTable[key].ToString();
        }                                        //如果有关键字

        return string.Empty;                                                //返回空字符
    }


    public void JustInit()                      // 初始化数据（静态数据被单例模式调用的时候无法自动加载）
    {
    }
}
