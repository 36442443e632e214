/// <summary>
/// Holds one item's per-level stats, built as a fresh instance from a static template by
/// FromTemplate, which copies each abbreviated template field into its named counterpart without
/// conversion.
/// </summary>
public class ItemSecondParamsInfo
{
	public int level;
	public float dropChance;
	public float attack;
	public float attackSpeed;
	public float hp;
	public float armor;
	public float critChance;
	public float evade;
	public float cooldownTime;
	public float holdPrice;

	/// <summary>
	/// The mapping is not letter-for-letter: cooldownTime takes the template's ab field and
	/// holdPrice takes pr.
	/// </summary>
	public static ItemSecondParamsInfo FromTemplate(StaticInfoTemplate.ItemSecondParamsTemplate template)
	{
		return new ItemSecondParamsInfo
		{
			level = template.lv,
			dropChance = template.ch,
			attack = template.at,
			attackSpeed = template.sp,
			hp = template.hp,
			armor = template.ar,
			critChance = template.cc,
			evade = template.ev,
			cooldownTime = template.ab,
			holdPrice = template.pr
		};
	}
}
