/// <summary>
/// Turn effect ids as int constants; LuckHero and MajorHero reuse ChipSkill's values 0 and 1, and
/// the others are fixed numbers.
/// </summary>
public static class TurnSymbolEffect
{
    public const int LuckHero = (int)ChipSkill.luck;
    public const int MajorHero = (int)ChipSkill.major;
    public const int ForwardDamageThree = 21;
    public const int BackwardUnitsHeal = 31;
    public const int StatusFrightened = 41;
    public const int WarriorBonusDefence = 62;
    public const int BackwardReviveFirstDeadUnit = 61;
}
