/// <summary>
/// Splits an id into its tens part as the type and its last digit as the type id. For example, 53
/// gives type 5 and type id 3.
/// </summary>
public class IDTool
{
    static public int GetType(int ID)
    {
        return ID / 10;
    }

    static public int GetTypeID(int ID)
    {
        return ID % 10;
    }
}
