/// <summary>
/// Three level kinds valued 3, 4 and 5; no member is 0.
/// </summary>
public enum LevelType
{
    bossLair = 3,
    goldMine = 4,
    metalMine = 5,
}
