/// <summary>
/// Ship slot types; with no members, only the default value 0 exists.
/// </summary>
public enum ShipSlotType
{
}
