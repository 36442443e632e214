/// <summary>
/// One ability id whose value is taken from ShipAbilityType.Balista.
/// </summary>
public enum AbilityId
{
    AbilityDefenceRange = (int)ShipAbilityType.Balista,
}
