/// <summary>
/// Item kinds with explicit values; None, at 0, is also the default.
/// </summary>
public enum ItemKind
{
    None = 0,
    Weapon = 1,
    Armor = 2,
    Helmet = 3,
}
