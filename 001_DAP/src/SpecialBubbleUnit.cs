using UnityEngine;

/// <summary>
/// A bubble that bursts when tapped: its check area turns on and clears every bubble it meets,
/// then the bubble itself clears.
/// </summary>
public class SpecialBubbleUnit : BubbleUnit
{
    public SpecialCheckCollider checkCollider;

    public void Burst()
    {
        if (!canClean)
            return;
        canClean = false;
        checkCollider.gameObject.SetActive(true);
        Invoke("BurstEnd", 0.1f);
    }

    void BurstEnd()
    {
        BubbleManager.Instance.CleanOne(this);
    }

    public void DealEffectCleanBubble(BubbleUnit _other)
    {
        if (_other != this)
        {
            BubbleManager.Instance.CleanOne(_other);
        }
    }
}
