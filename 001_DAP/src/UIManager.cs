using UnityEngine;

/// <summary>
/// Shows and hides the level's boxes; boxes holds one box per UIBoxType, in the enum's order.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public GameUIBox gameUIBox;
    public NBUIBox[] boxes;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowBox(UIBoxType _type)
    {
        boxes[(int)_type].ShowBox();
    }

    public void HideBox(UIBoxType _type)
    {
        boxes[(int)_type].HideBox();
    }
}
