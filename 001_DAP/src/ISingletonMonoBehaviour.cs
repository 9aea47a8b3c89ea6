/// <summary>
/// Exposes the single read-only flag isSingletonObject for implementing types to report.
/// </summary>
internal interface ISingletonMonoBehaviour
{
    bool isSingletonObject { get; }
}
