/// <summary>
/// Ids step by 50; ShipAbilityType holds the same numbers under other names.
/// </summary>
public enum ShipAbility
{
    Body = 8050,
    Ballista = 8100, // the docks' ids (ShipYardProfile.GetCurrentSkills)
    Eyepiece = 8150,
    Tail = 8200,
}
