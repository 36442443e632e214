/*
 * Heals its holder by a share of the damage dealt, but only on a hit that IsProbablyDieAfterHit
 * predicts will kill the target.
 */
using System.Collections.Generic;
using taltalia.abilities.logic;
using taltalia.model;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class ShadowVampiric : AbilityLogic
	{
		private double fatalDamageDealtMul;

		public ShadowVampiric(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				switch (parameter.Key)
				{
				case "FatalDamageDealtMul":
					fatalDamageDealtMul = ParseDoublePercent(parameter.Value);
					break;
				}
			}
		}

		public override double OnAttackEvent(SharedGame game, SharedArenaUnit myself, SharedArenaUnit target, double damage)
		{
			if (target.IsProbablyDieAfterHit(damage))
			{
				// With fatalDamageDealtMul 0.5 a killing blow of 80 heals 40. The returned damage
				// is unchanged, and the event lists the holder as both source and target.
				double amount = damage * fatalDamageDealtMul;
				game.OnUnitHeal(myself, amount);
				game.AddAbilityEvent(CreateDefaultUseAbilityEvent(myself, myself));
			}
			return damage;
		}

		public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
		{
			// A Chance of 100 bypasses the roll.
			if (base.Chance == 100)
			{
				return true;
			}
			return BeardUtil.GetRandomNumber(1, 100) <= initiator.GetSuccessSkillRate(base.Chance);
		}
	}
}
