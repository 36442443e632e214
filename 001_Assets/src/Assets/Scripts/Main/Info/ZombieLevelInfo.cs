/// <summary>
/// Builds a zombie level from a LevelTemplate row. It copies ids, names, gate level, the five unit
/// ids and tp as tPower, and turns the wr and lr ids into reward objects through
/// Info.GetRewardById.
/// </summary>
public class ZombieLevelInfo : TypedLevelInfo
{
	public float tPower;
		
	public static ZombieLevelInfo FromTemplate(StaticInfoTemplate.LevelTemplate template)
	{
		return new ZombieLevelInfo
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
			tPower = template.tp,
			winReward = Info.GetRewardById(template.wr),
			loseReward = Info.GetRewardById(template.lr)
		};
	}
}
