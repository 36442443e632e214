/// <summary>
/// Holds a reward id and its list of resources, each with a drop chance. FromTemplate turns every
/// template entry, in order, into a ResourceCount of the given kind, with the quantity cast to int.
/// </summary>
public class RewardInfo
{
	public int id;
	public RewardInfo.RewardResource[] resources;

	public static RewardInfo FromTemplate(StaticInfoTemplate.RewardTemplate template)
	{
		RewardInfo rewardInfo = new RewardInfo();
		rewardInfo.id = template.id;
		rewardInfo.resources = new RewardInfo.RewardResource[template.rs.Length];
		for (int i = 0; i < template.rs.Length; i++)
		{
			RewardInfo.RewardResource rewardResource = new RewardInfo.RewardResource();
			rewardResource.resource = new ResourceCount((ResourceKind)template.rs[i].id, (int)template.rs[i].qn);
			rewardResource.chance = template.rs[i].ch;
			rewardInfo.resources[i] = rewardResource;
		}
		return rewardInfo;
	}

	public class RewardResource
	{
		public ResourceCount resource;
		public float chance;

		/// <summary>
		/// A chance of exactly 0 is treated as unconditional, and ToString prints that word instead
		/// of the number.
		/// </summary>
		public bool isUnconditional()
		{
			return this.chance == 0f;
		}

		public override string ToString()
		{
			return string.Format("[RewardResource ({0}, chance={1})]", resource, (!isUnconditional()) ? this.chance.ToString() : "unconditional");
		}
	}
}
