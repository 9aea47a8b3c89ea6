using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 簡易閃爍效果
/// EasyFlash - Simple Flash Effect
/// 
/// 實現圖片顏色閃爍動畫效果
/// Implements image color flashing animation effect
/// </summary>
public class EasyFlash : MonoBehaviour
{
    /// <summary> 精靈圖片 Sprite image </summary>
    public Image sprite;
    /// <summary> 原始顏色 Old color </summary>
    public Color oldColor;
    /// <summary> 目標顏色 Target color </summary>
    public Color targetColor;
    /// <summary> 持續時間 Duration </summary>
    public float duration;
    /// <summary> 緩動類型 Easing type </summary>
    public Ease changeType;

    /// <summary> 循環次數 Loop count </summary>
    public int loopTime;
    /// <summary> 循環類型 Loop type </summary>
    public LoopType loopType;
    /// <summary> 是否在開始時執行 In start execution flag </summary>
    public bool inStart;

    /// <summary> 顏色變化動畫 Color change animation </summary>
    private Tween tween;

    private void Start()
    {
        // No tween has been assigned yet at this point. If inStart is false, the field stays
        // unset.
        tween.Kill();
        if (inStart)
        {
            // A loopTime of -1 makes DOTween loop forever.
            tween = sprite.DOColor(targetColor, duration).SetEase(changeType).SetLoops(loopTime, loopType);
        }
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, so this first call happens before any tween is created.
        tween.Play();
    }

    private void OnDisable()
    {
        tween.Pause();
    }
}
