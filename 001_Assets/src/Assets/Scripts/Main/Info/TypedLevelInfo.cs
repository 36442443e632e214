/// <summary>
/// Adds a LevelType number, 0 unless set, to LevelInfo. ZombieLevelInfo derives from it and leaves
/// LevelType at 0.
/// </summary>
public class TypedLevelInfo : LevelInfo
{
	public int LevelType = 0;
}
