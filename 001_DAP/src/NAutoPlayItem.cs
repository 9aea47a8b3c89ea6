/*
 * Declares serializable enums for how an audio item picks its sub-items, and whether each sub-item
 * is a clip or another item.
 */
using UnityEngine;

[System.Serializable]
public enum AudioPickSubItemMode
{
    Disabled,
    Random,
    RandomNotSameTwice,
    Sequence,
    SequenceWithRandomStart,
    AllSimultaneously,
    TwoSimultaneously,
    StartLoopSequenceWithFirst,
    RandomNotSameTwiceOddsEvens,
}

[System.Serializable]
public enum AudioSubItemType
{
    Clip,
    Item,
}
