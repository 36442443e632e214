public static class TurnSymbolEffect
{
    public const int LuckHero = (int)ChipSkill.luck;
    public const int MajorHero = (int)ChipSkill.major;
    public const int ForwardDamageThree = 2;
    public const int BackwardUnitsHeal = 3;
    public const int StatusFrightened = 4;
    public const int WarriorBonusDefence = 5;
    public const int BackwardReviveFirstDeadUnit = 6;
}
