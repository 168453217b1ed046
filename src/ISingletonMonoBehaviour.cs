/// <summary>
/// Internal interface exposing one read-only flag, isSingletonObject, for implementers to report.
/// </summary>
internal interface ISingletonMonoBehaviour
{
    bool isSingletonObject { get; }
}
