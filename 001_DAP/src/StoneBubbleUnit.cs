/*
 * Bubble variant that takes several hits. SetData gives it a random hit count, and a Text shows
 * the remaining count after each reduction.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StoneBubbleUnit : BubbleUnit
{
    public Text HitText;
    public override void SetData(int ID)
    {
        base.SetData(ID);
        // The integer Random.Range excludes its upper bound, so a stone needs 2 to 5 hits.
        hitCount = Random.Range(2, 6);
        HitText.text = hitCount.ToString();
    }

    public override void ReduceHitCount()
    {
        base.ReduceHitCount();
        HitText.text = hitCount.ToString();
    }

    void OnMouseDown()
    {
        if (!BubbleManager.Instance.isCanClick)
            return;

    }

}
