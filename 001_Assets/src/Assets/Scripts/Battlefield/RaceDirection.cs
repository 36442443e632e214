/// <summary>
/// Two directions valued -1 and 1; the default 0 names neither.
/// </summary>
public enum RaceDirection
{
    Left = -1,
    Right = 1,
}
