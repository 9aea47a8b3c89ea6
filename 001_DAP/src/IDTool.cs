public class IDTool
{
    /// <summary>
    /// The tens and above give the type and the last digit gives the type id, e.g. 23 gives type 2,
    /// id 3.
    /// </summary>
    static public int GetType(int ID)
    {
        int newID = ID / 10;
        return newID;
    }

    static public int GetTypeID(int ID)
    {
        int newID = ID % 10;
        return newID;
    }
}
