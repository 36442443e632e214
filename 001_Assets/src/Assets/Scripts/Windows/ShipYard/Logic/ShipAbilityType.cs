/// <summary>
/// Same numbers as ShipAbility, with Ship where it has Body.
/// </summary>
public enum ShipAbilityType
{
    Ship = 8050,
    Balista = 8100, // the docks' ids (ShipYardProfile.GetCurrentSkills)
    Eyepiece = 8150,
    Tail = 8200,
}
