/// <summary>
/// Holds one item's static stats, growth values and prices, copied field by field from an item
/// template whose short-named fields map onto the descriptive names here. The template's integer
/// codes are cast to the ItemKind and HeroKind enums.
/// </summary>
public class ItemInfo
{
	public int id;
	public string nameEn;
	public string nameRu;
	public ItemKind kind;
	public HeroKind heroKind;
	public int rarity;
	public int secondParamsCount;
	public float gemsCount;
	public float craftPrice;
	public float rerollPrice;
	public float attackSpeed;
	public float attack;
	public float attackInc;
	public float hp;
	public float hpInc;
	public float armor;
	public float armorInc;
	public float upPrice;
	public float upPriceBoost;
	public int maxLevel;
	public int heroLevel;
	public float sellPrice;
	public int effectType;

	/// <summary>
	/// Builds a new instance on every call. The enum casts do not check that the integer names a
	/// defined member, so an unknown code comes through as a raw enum value.
	/// </summary>
	public static ItemInfo FromTemplate(StaticInfoTemplate.ItemTemplate template)
	{
		return new ItemInfo
		{
			id = template.id,
			nameEn = template.ne,
			nameRu = template.nr,
			kind = (ItemKind)template.kn,
			heroKind = (HeroKind)template.hk,
			rarity = template.rr,
			secondParamsCount = template.sc,
			gemsCount = template.gc,
			craftPrice = template.pr,
			rerollPrice = template.rp,
			attackSpeed = template.sm,
			attack = template.at,
			attackInc = template.ga,
			hp = template.hp,
			hpInc = template.gh,
			armor = template.ar,
			armorInc = template.gr,
			upPrice = template.uc,
			upPriceBoost = template.ub,
			maxLevel = template.ml,
			heroLevel = template.al,
			sellPrice = template.sp,
			effectType = template.et
		};
	}

	/// <summary>
	/// Stat values and price for a single upgrade level of an item.
	/// </summary>
	public class ItemUpgradeParams
	{
		public int level;
		public float attack;
		public float attackSpeed;
		public float hp;
		public float armor;
		public float price;
	}
}
