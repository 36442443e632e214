/// <summary>
/// Map cloud colours; Normal is 0, and the others follow as 1 to 6.
/// </summary>
public enum MapCloudColor
{
    Normal = 0,
    Grey,
    Green,
    Blue,
    Red,
    Purple,
    Black,
}
