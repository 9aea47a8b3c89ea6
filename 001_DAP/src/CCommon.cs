/// <summary>
/// Common string helpers.
/// </summary>
public static class CCommon
{
    /// <summary>
    /// Splits the text by the separator into numbers; a piece that is not a number becomes the
    /// default. An empty text gives an empty list.
    /// </summary>
    public static int[] StringTointList(string _text, string _split, int _default)
    {
        if (string.IsNullOrEmpty(_text))
        {
            return new int[0];
        }
        string[] items = _text.Split(new string[] { _split }, System.StringSplitOptions.None);
        int[] list = new int[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            if (!int.TryParse(items[i].Trim(), out list[i]))
            {
                list[i] = _default;
            }
        }
        return list;
    }
}
