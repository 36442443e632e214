/// <summary>
/// Three raid difficulty levels; Normal, the first, is the default value 0.
/// </summary>
public enum RaidDifficulty
{
    Normal,
    Hard,
    Raidmaster,
}
