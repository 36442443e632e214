/// <summary>
/// Holds a power value and a list of per-level chances. FromTemplate copies each entry of the
/// template's level array into a RaidChanceLevel in the same order, and an empty array gives an
/// empty list.
/// </summary>
public class RaidChanceInfo
{
	public float power;
	public RaidChanceInfo.RaidChanceLevel[] levels;

	public static RaidChanceInfo FromTemplate(StaticInfoTemplate.RaidChanceTemplate template)
	{
		RaidChanceInfo raidChanceInfo = new RaidChanceInfo();
		raidChanceInfo.power = template.pw;
		raidChanceInfo.levels = new RaidChanceInfo.RaidChanceLevel[template.lv.Length];
		for (int i = 0; i < template.lv.Length; i++)
		{
			RaidChanceInfo.RaidChanceLevel raidChanceLevel = new RaidChanceInfo.RaidChanceLevel();
			raidChanceLevel.id = template.lv[i].id;
			raidChanceLevel.chance = template.lv[i].ch;
			raidChanceInfo.levels[i] = raidChanceLevel;
		}
		return raidChanceInfo;
	}

	/// <summary>
	/// Links one level id to its chance.
	/// </summary>
	public class RaidChanceLevel
	{
		public int id;
		public float chance;
	}
}
