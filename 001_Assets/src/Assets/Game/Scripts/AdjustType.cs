/// <summary>
/// A single adjustment mode, ByScale, which is also the enum's default value 0.
/// </summary>
public enum AdjustType
{
    ByScale,
}
