using UnityEngine;

/// <summary>
/// Base of the game's boxes. The base shows and hides the box's mask; each box shows its own parts.
/// </summary>
public class NBUIBox : MonoBehaviour
{
    public GameObject mask;

    public virtual void ShowBox()
    {
        if (mask != null)
        {
            mask.SetActive(true);
        }
    }

    public virtual void HideBox()
    {
        if (mask != null)
        {
            mask.SetActive(false);
        }
    }

    public virtual void ResetUI()
    {
    }
}

/// <summary>
/// Base of the boxes that are not driven by UIManager.
/// </summary>
public class UIBoxBase : MonoBehaviour
{
}
