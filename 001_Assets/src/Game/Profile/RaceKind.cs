/// <summary>
/// Race kinds with explicit ids: None 0, Warriors 1, Beasts 2, kind_neutral 6.
/// </summary>
public enum RaceKind
{
    None = 0,
    Warriors = 1,
    Beasts = 2,
    kind_neutral = 6,
}
