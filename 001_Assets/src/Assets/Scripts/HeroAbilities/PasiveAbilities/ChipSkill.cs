/// <summary>
/// Chip skills luck (0) and major (1), reused as TurnSymbolEffect's LuckHero and MajorHero.
/// </summary>
public enum ChipSkill
{
    luck,
    major,
}
