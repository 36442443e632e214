/*
 * Scales outgoing attack damage by a configured multiplier once its holder is low on health.
 */
using System.Collections.Generic;
using taltalia.abilities.logic;
using taltalia.model;

namespace ixdatra.model.abilities
{
	public class LastHit : AbilityLogic
	{
		private double healthLow;

		private double damageMul;

		public LastHit(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				switch (parameter.Key)
				{
				case "HealthLow":
					healthLow = ParseDoublePercent(parameter.Value);
					break;
				case "DamageMul":
					damageMul = ParseDoublePercent(parameter.Value);
					break;
				}
			}
		}

		public override double OnAttackEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit target, double damage)
		{
			game.AddAbilityEvent(CreateDefaultUseAbilityEvent(attacker, target));
			// The whole hit is multiplied: with damageMul 1.5 a 40 hit becomes 60, and a
			// multiplier below 1 lowers it.
			return damage * damageMul;
		}

		public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
		{
			// Usable only when HP divided by MaxHP is at or below healthLow, e.g. 100 of 500 gives
			// 0.2.
			if (initiator.HP / initiator.MaxHP <= healthLow)
			{
				return true;
			}
			return false;
		}
	}
}
