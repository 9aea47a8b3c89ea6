using UnityEngine;

/// <summary>
/// 幀率鎖定器
/// FrameLock - Frame Rate Lock
/// 
/// 控制遊戲幀率，防止性能過載
/// Controls game frame rate to prevent performance overload
/// </summary>
public class FrameLock : MonoBehaviour
{
    /// <summary> 是否鎖定幀 Lock frame flag </summary>
    public bool lockFrame;
    /// <summary> 最大幀率 Max frame rate </summary>
    [Range(25, 60)]
    public int maxFrame;

    void Awake()
    {
        if (lockFrame)
        {
            // The frame rate is only applied when lockFrame is set. Otherwise Unity's default
            // stays in effect.
            Application.targetFrameRate = maxFrame;
        }

        // This log prints even when lockFrame is false.
        Debug.Log("開啓鎖幀");

    }

}
