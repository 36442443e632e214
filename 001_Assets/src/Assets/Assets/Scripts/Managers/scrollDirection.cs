/// <summary>
/// Scroll directions valued -1, 0 and 1, usable as a sign.
/// </summary>
public enum scrollDirection
{
    left = -1,
    none = 0,
    right = 1,
}
