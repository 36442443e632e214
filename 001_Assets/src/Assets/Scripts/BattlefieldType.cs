/// <summary>
/// Six kinds of battlefield; Usual is the enum's default value 0.
/// </summary>
public enum BattlefieldType
{
    Usual,
    Pve,
    Arena,
    Raid,
    Zombie,
    Ship,
}
