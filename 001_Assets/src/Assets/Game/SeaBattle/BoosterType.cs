/// <summary>
/// Sea boosters with fixed values 5700 to 5702, not counted from zero.
/// </summary>
public enum BoosterType
{
    Freezing = 5700,
    DragonHead = 5701,
    Shield = 5702,
}
