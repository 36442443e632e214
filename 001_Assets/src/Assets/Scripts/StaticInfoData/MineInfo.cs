/// <summary>
/// Holds the upgrade table for the mine of one resource kind. FromTemplate turns an array of mine
/// templates into a MineUpgrade array of the same length and order, so upgrades[i] always comes
/// from templates[i].
/// </summary>
public class MineInfo
{
	public ResourceKind resourceKind;
	public MineInfo.MineUpgrade[] upgrades;

	public static MineInfo FromTemplate(ResourceKind resourceKind, StaticInfoTemplate.MineTemplate[] templates)
	{
		MineInfo mineInfo = new MineInfo();
		mineInfo.resourceKind = resourceKind;
		// An empty template array gives an empty upgrades array. A null array throws when Length
		// is read.
		mineInfo.upgrades = new MineInfo.MineUpgrade[templates.Length];
		for (int i = 0; i < templates.Length; i++)
		{
			MineInfo.MineUpgrade mineUpgrade = new MineInfo.MineUpgrade();
			mineUpgrade.id = templates[i].id;
			mineUpgrade.level = templates[i].lv;
			mineUpgrade.time = templates[i].tm;
			mineUpgrade.quantity = templates[i].qn;
			mineUpgrade.capacity = templates[i].cp;
			mineUpgrade.repairPrice = templates[i].rp;
			mineUpgrade.repairTime = templates[i].rt;
			mineUpgrade.cooldownCost = templates[i].co;
			mineUpgrade.price = templates[i].pr;
			mineUpgrade.output = templates[i].ot;
			mineInfo.upgrades[i] = mineUpgrade;
		}
		return mineInfo;
	}

	/// <summary>
	/// One row of the table, holding its level, timings, amounts, repair and cooldown costs, price
	/// and output.
	/// </summary>
	public class MineUpgrade
	{
		public int id;
		public int level;
		public float time;
		public float quantity;
		public float capacity;
		public float repairPrice;
		public float repairTime;
		public float cooldownCost;
		public float price;
		public float output;
	}
}
