/// <summary>
/// Adds raid values to LevelInfo. FromTemplate fills the shared level fields from the same level
/// template type that PvELevelInfo reads and resolves both rewards through Info. It then adds
/// tPower and the chain link chance and quantity, and leaves the PvE-only template fields unread.
/// </summary>
public class RaidLevelInfo : LevelInfo
{
	public float tPower;
	public float chainLinkChance;
	public float chainLinkQuantity;

	public static RaidLevelInfo FromTemplate(StaticInfoTemplate.LevelTemplate template)
	{
		return new RaidLevelInfo
		{
			mapId = template.mid,
			id = template.id,
			nameEn = template.ne,
			nameRu = template.nr,
			gateLevel = template.glv,
			unit1Id = template.u1,
			unit2Id = template.u2,
			unit3Id = template.u3,
			unit4Id = template.u4,
			unit5Id = template.u5,
			winReward = Info.GetRewardById(template.wr),
			loseReward = Info.GetRewardById(template.lr),
			tPower = template.tp,
			chainLinkChance = template.clc,
			chainLinkQuantity = template.clq
		};
	}
}
