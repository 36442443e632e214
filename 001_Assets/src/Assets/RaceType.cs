/// <summary>
/// Race types; the only member is none, the default value 0.
/// </summary>
public enum RaceType
{
    none,
}
