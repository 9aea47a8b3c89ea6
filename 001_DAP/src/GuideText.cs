/// <summary>
/// The tutorial's lines, lesson by lesson and part by part.
/// </summary>
public static class GuideText
{
    /// <summary>
    /// Each array holds one part's lines: guide_1P1Txt is lesson 1, part 1, and the other arrays
    /// follow the same lesson-then-part pattern.
    /// </summary>
    public static string[] guide_1P1Txt = new string[]
    {
        "Welcome to the bubbles!",
        "Bubbles of one kind that touch make a group.",
        "Tap a group of three or more to pop it.",
        "Tap the shining group to pop it!",
    };

    public static string[] guide_1P2Txt = new string[]
    {
        "Well done!",
        "Bigger groups give more points. Pop this one!",
    };

    public static string[] guide_1P3Txt = new string[]
    {
        "Great!",
        "Now pop the biggest group you can see!",
    };

    /// <summary>
    /// Lesson 2's lines teach tilting the phone so that bubbles roll together, then popping
    /// everything.
    /// </summary>
    public static string[] guide_2P1Txt = new string[]
    {
        "The bubbles roll where the phone leans.",
        "Tilt the phone until four of a kind meet!",
    };

    public static string[] guide_2P2Txt = new string[]
    {
        "Four of a kind!",
        "Now pop every bubble.",
    };

    public static string[] guide_2P3Txt = new string[]
    {
        "New bubbles are coming.",
        "Tilt and pop until the board is empty!",
    };

    /// <summary>
    /// Lesson 3 starts with a single line and then adds shaking the phone for more bubbles. It ends
    /// on a 2000-point goal, which here is only text.
    /// </summary>
    public static string[] guide_3P1Txt = new string[]
    {
        "Pop some groups first.",
    };

    public static string[] guide_3P2Txt = new string[]
    {
        "Running low on bubbles?",
        "Shake the phone to get more!",
    };

    public static string[] guide_3P3Txt = new string[]
    {
        "Tilt to mix them, shake for more.",
        "Reach 2000 points!",
    };

    /// <summary>
    /// Lesson 4 introduces the items: part 1 covers the first item, and parts 2 to 4 take one more
    /// item each.
    /// </summary>
    public static string[] guide_4P1Txt = new string[]
    {
        "Items help when it gets hard.",
        "Tap the first item: it pops every bubble!",
    };

    public static string[] guide_4P2Txt = new string[]
    {
        "The second item gives the bubbles new colours.",
    };

    public static string[] guide_4P3Txt = new string[]
    {
        "Try the third item.",
    };

    public static string[] guide_4P4Txt = new string[]
    {
        "And the last one!",
    };
}
