/// <summary>
/// Four AI levels numbered 1 to 4; no member has value 0.
/// </summary>
public enum LevelAI
{
    Level_1 = 1,
    Level_2 = 2,
    Level_3 = 3,
    Level_4 = 4,
}
