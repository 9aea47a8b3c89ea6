/*
 * Passes 2D trigger hits from this collider to the SpecialBubbleUnit above it in the hierarchy. It
 * forwards only objects tagged "Bubble" that carry a BubbleUnit.
 */
using UnityEngine;

public class SpecialCheckCollider : MonoBehaviour
{
    private SpecialBubbleUnit bubble;

    private void OnEnable()
    {
        bubble = GetComponentInParent<SpecialBubbleUnit>();
    }

    /// <summary>
    /// 触发检测
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        // If the cached parent is still null when a trigger arrives, it is looked up again before
        // use.
        if (bubble == null)
        {
            bubble = GetComponentInParent<SpecialBubbleUnit>();
        }

        if (other.CompareTag("Bubble"))
        {
            BubbleUnit otherBubble = other.GetComponent<BubbleUnit>();
            if (otherBubble != null)
            {
                bubble.DealEffectCleanBubble(otherBubble);
            }
        }
    }
}
