/*
 * Edit-mode component that keeps layout settings as public fields and has a helper that writes a
 * Vector3 as star-separated text. BubbleConfigStruct groups an id and prefab name with a position,
 * rotation and scale.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BubbleConfig : MonoBehaviour
{
    public bool isSortView = false;
    public bool isCreateConfigData = false;
    public bool isShowConfig = false;
    public int sortCol = 3;
    public float sortLen = 62f;
    public string resConfigData = string.Empty;
    public string showConfigData = string.Empty;

    /// <summary>
    /// For example, (1, 2.5, 0) becomes "1*2.5*0".
    /// </summary>
    string VecToStr(Vector3 vec)
    {
        string str = string.Empty;
        str = string.Concat(str, vec.x + "*");
        str = string.Concat(str, vec.y + "*");
        str = string.Concat(str, vec.z);
       
        return str;
    }
}

public class BubbleConfigStruct {
    public int id;
    public string prefabName;
    public Vector3 pos;
    public Vector3 rotate;
    public Vector3 scale;
}
