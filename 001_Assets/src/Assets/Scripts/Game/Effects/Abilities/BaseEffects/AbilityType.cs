/// <summary>
/// Ability types; with no members, only the default value 0 exists.
/// </summary>
public enum AbilityType
{
}
