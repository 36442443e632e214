/// <summary>
/// Whether a hero ability can be upgraded, or why not: price or maximum level.
/// </summary>
public enum HeroAbilityUpgradeStatus
{
    enabled,
    disabledByPrice,
    disabledByMaxLevel,
}
