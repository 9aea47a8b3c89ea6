/// <summary>
/// A message handed to an INerve.
/// </summary>
public class NNInfo
{
}
