/// <summary>
/// Builds raid danger data from a static template, resolving win and lose rewards by id through
/// Info.GetRewardById at build time.
/// </summary>
public class RaidDangerInfo
{
	public int id;
	public string name;
	public float danger;
	public RewardInfo winReward;
	public RewardInfo loseReward;
	
	public static RaidDangerInfo FromTemplate(StaticInfoTemplate.RaidDangerTemplate template)
	{
		return new RaidDangerInfo
		{
			id = template.id,
			name = template.nm,
			danger = template.dn,
			winReward = Info.GetRewardById(template.wr),
			loseReward = Info.GetRewardById(template.lr)
		};
	}

	/// <summary>
	/// Shows only id and danger, leaving out name and both rewards.
	/// </summary>
	public override string ToString()
	{
		return string.Format("[RaidDangerInfo: id={0}, danger={1}]", id, danger);
	}
}
