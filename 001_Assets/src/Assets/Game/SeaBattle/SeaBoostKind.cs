/// <summary>
/// Sea boost kinds with fixed ids 5700 to 5702, the same values as SeaBoost.
/// </summary>
public enum SeaBoostKind
{
    Freezing = 5700,
    DragonHead = 5701,
    Invulnerability = 5702,
}
