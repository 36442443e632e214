/// <summary>
/// Store kinds: city is the default 0, and arena is 1.
/// </summary>
public enum StoreType
{
    city,
    arena,
}
