/// <summary>
/// Two map ability types; Chest is the default value 0.
/// </summary>
public enum MapAbilityType
{
    Chest,
    Dreaminess,
}
