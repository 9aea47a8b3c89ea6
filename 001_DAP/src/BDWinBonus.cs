/*
 * Holds the timing fields and text slots for the win-bonus box.
 */
using UnityEngine;
using UnityEngine.UI;

public class BDWinBonus : UIBoxBase
{
    private bool canClose = false;
    private float closeTicker = 0;
    public float closeDelay = 1.4f;

    public Text txTime;
    public Text txBonus;
}
