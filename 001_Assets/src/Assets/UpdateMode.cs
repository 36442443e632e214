/// <summary>
/// How updates are driven: monoUpdate, the default 0, or coroutine.
/// </summary>
public enum UpdateMode
{
    monoUpdate,
    coroutine,
}
