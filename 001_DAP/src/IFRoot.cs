/// <summary>
/// Base of every table record: BCInfo fills the public fields of a row by column name, then calls
/// Normalize so a record can derive its own values from them.
/// </summary>
public class IFRoot
{
    public virtual void Normalize()
    {
    }
}
