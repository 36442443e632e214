/// <summary>
/// Sea boosts with fixed ids 5700 to 5702, the same values as SeaBoostKind.
/// </summary>
public enum SeaBoost
{
    Freezing = 5700,
    DragonHead = 5701,
    Invulnerability = 5702,
}
