using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GameBox : NBUIBox
{
    private void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// This box activates its own object, unlike boxes that toggle an inner uiBox.
    /// </summary>
    public override void ShowBox()
    {
        base.ShowBox();

        gameObject.SetActive(true);
    }
}
