using UnityEngine;
using taltalia;

public class PowerCalculation  
{
	public PowerCalculation ()
	{

	}

	/// <summary>
	/// Scores a unit as the product of its stats; larger results mean a stronger unit.
	/// </summary>
	public static float calculatePower (BaseUnitProfile unit)
	{
		float attack = unit.StatAttack;
		float speed = unit.StatAttackSpeed;
		float hp = unit.StatHP;
		float range = unit.StatAttackRange;
		float armor = unit.StatArmor;
		float specialPower = unit.StatPower;

		// Zero armor leaves damage unscaled; otherwise, e.g. armor 16 gives 16^0.25=2,
		// 1-(2-0.8)*0.27=0.676, so dividing by it multiplies power by about 1.48.
		float damageToHPRatio = armor==0? 1 : (1f-(Mathf.Pow(armor, 0.25f)-0.8f)*0.27f);

		// Range enters as a cube root, so doubling range raises power by only about 26%.
		float result = attack * speed *  Mathf.Pow(range, 0.3333333f) * hp  / damageToHPRatio * specialPower;
	
		return result;
	}

	public static float calculatePower (HeroProfile hero)
	{

		ItemSecondParams item = hero.getWearedItemsTotalSecondParams ();
		float attack = hero.StatAttack;
		// Item stats are percentages: an item attack of 20 turns attack 50 into 60.
		attack += attack * (item.attack/100f);
		float speed = hero.StatAttackSpeed;
		speed += speed * (item.attackSpeed/100f);
		float criticalChance = hero.info.critChance;
		criticalChance += criticalChance * (item.critChance/100f);
		float hp = hero.StatHP;
		hp += hp * (item.hp/100f);
		float armor = hero.StatArmor;
		armor += armor * (item.armor/100f);
		float evasionChance = hero.info.evadeChance;
		evasionChance += evasionChance * (item.evade/100f);
		
		float damageToHPRatio = armor==0? 1 : (1f-(Mathf.Pow(armor, 0.25f)-0.8f)*0.27f);

		float range = hero.StatAttackRange;
		
		float activeChance = 0;
		float activeDuration = 0;
		float passiveChance = 0;
		float cooldownPercentage = item.cooldownTime;
		// Every ability's sPower, including indexes 2 and 3, is summed into passiveChance.
		for(int i=0; i<hero.info.abilities.Length; i++)
		{
			if( i==2 )
			{
				activeChance = hero.abilities[i].sPower;
			} else
			if( i==3 )
			{
				activeDuration = hero.abilities[i].sPower;
			}
			passiveChance += hero.abilities[i].sPower;
		}
		// Item cooldown reduction divides the active term, so 50% cooldown doubles it.
		float result = attack * speed * (1+criticalChance/100f) * Mathf.Pow(range, 0.3333333f) * hp / damageToHPRatio  /(1-evasionChance/100f)
					 * ((activeChance+activeDuration)/(1-cooldownPercentage/100f) + passiveChance);

		return result;
	}
}
