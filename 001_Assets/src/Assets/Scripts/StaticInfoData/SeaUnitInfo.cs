/// <summary>
/// Holds a sea unit's ability id, names, spawn chance and frequency values, base combat stats and
/// special-attack values, copied field for field from its template.
/// </summary>
public class SeaUnitInfo
{
	public int id;
	public int abilityId;
	public string nameEn;
	public string nameRu;
	public float chance;
	public float frequency;
	public float distance;
	public float frequencyInc;
	public float chanceSpecial;
	public float frequencySpecial;
	
	public float attack;
	public float attackSpeed;
	public float hp;
	public float armor;
	public float range;
	public float specialAttackChance;
	
	public float specialDamage;
	public float dotTime;
	public float debuffTime;
	public float specialHp;
	public float specialAttSpeed;
	
	public int getIconId()
	{
		// The icon id is the unit id times 100, so unit 7 gives 700. An id above 21474836
		// overflows int.
		return id * 100;
	}
	
	public static SeaUnitInfo FromTemplate(StaticInfoTemplate.SeaUnitTemplate template)
	{
		return new SeaUnitInfo
		{
			id = template.id,
			abilityId = template.ab,
			nameEn = template.ne,
			nameRu = template.nr,
			chance = template.ch,
			frequency = template.fr,
			distance = template.ds,
			frequencyInc = template.af,
			chanceSpecial = template.cs,
			frequencySpecial = template.sf,
			attack = template.at,
			attackSpeed = template.sp,
			hp = template.hp,
			armor = template.ar,
			range = template.rn,
			specialAttackChance = template.sc,
			specialDamage = template.dm,
			dotTime = template.dt,
			debuffTime = template.dbt,
			specialHp = template.sh,
			specialAttSpeed = template.ss
		};
	}
}
