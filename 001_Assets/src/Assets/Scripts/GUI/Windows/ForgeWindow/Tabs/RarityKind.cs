/// <summary>
/// Item rarity with explicit values 0 to 3; None is the default.
/// </summary>
public enum RarityKind
{
    None = 0,
    Blue = 1,
    Red = 2,
    Gold = 3,
}
