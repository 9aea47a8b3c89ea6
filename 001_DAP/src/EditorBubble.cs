/*
 * Runs under ExecuteInEditMode, but holds only fields and no behaviour.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditorBubble : MonoBehaviour
{
    public bool isRefreshView = false;

    BubbleUnit bubble;
    int preID;
}
