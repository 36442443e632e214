/// <summary>
/// Base level data: map and level ids, localized names, gate level, five unit slot ids, and win and
/// lose rewards.
/// </summary>
public class LevelInfo
{
	/// <summary>
	/// Number of unit slots, matching unit1Id through unit5Id.
	/// </summary>
	public const int LEVEL_UNIT_SIZE = 5;

	public int mapId;
	public int id;
	public string nameEn;
	public string nameRu;
	public int gateLevel;
	public int unit1Id;
	public int unit2Id;
	public int unit3Id;
	public int unit4Id;
	public int unit5Id;
	public RewardInfo winReward;
	public RewardInfo loseReward;

	/// <summary>
	/// Takes a 1-based slot index, so 1 returns unit1Id and 5 returns unit5Id. An index of 0, 6 or
	/// any other value returns -1.
	/// </summary>
	public int GetUnitId(int idx)
	{
		switch (idx)
		{
				case 1:
					return unit1Id;
				case 2:
					return unit2Id;
				case 3:
					return unit3Id;
				case 4:
					return unit4Id;
				case 5:
					return unit5Id;
				default:
					return -1;
		}
	}
}
