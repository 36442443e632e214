/// <summary>
/// Copies one tower row into a TowerUpgradeInfo, renaming lv, ar and pr to level, armor and price.
/// </summary>
public class TowerUpgradeInfo
{
	public int id;
	public int level;
	public float hp;
	public float armor;
	public float price;

	public static TowerUpgradeInfo FromTemplate(StaticInfoTemplate.TowerTemplate template)
	{
		return new TowerUpgradeInfo
		{
			id = template.id,
			level = template.lv,
			hp = template.hp,
			armor = template.ar,
			price = template.pr
		};
	}

}
