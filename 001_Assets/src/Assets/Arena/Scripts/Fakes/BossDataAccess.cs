/*
 * Builds a SharedHero from a BossProfile: the id and level are copied, TotalPower is truncated to
 * long, and each ability id becomes an upgrade entry at level 1.
 */
using System.Collections.Generic;
using taltalia.model;

namespace core.model.fakes
{
	public static class BossDataAccess
	{
		public static SharedHero createHeroDataForBoss(BossProfile hp)
		{
			if(hp != null)
			return new SharedHero
			{
				ID = hp.Id,
			    UpgradeLevel = hp.Level,
			    Power = (long)hp.TotalPower,
			    AbilityUps = createAbilityData(hp.AbilityIds)
			};
			// A null profile gives null rather than a hero.
			return null;
		}

		private static List<SharedAbilityUpgrade> createAbilityData(int[] abilityIds)
		{
			var lst = new List<SharedAbilityUpgrade>();
			// Ability ids keep their order, and an empty array gives an empty list.
			for (int i = 0; i < abilityIds.Length; i++)
			{
				lst.Add( new SharedAbilityUpgrade
				         {
					ID = abilityIds[i],
					UpgradeLevel = 1
				});
			}
			return lst;
		}
	}

}
