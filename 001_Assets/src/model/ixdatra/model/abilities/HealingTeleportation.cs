/*
 * Heals its holder on every second attack and leaves damage unchanged. It can be used only while
 * the holder's HP-to-MaxHP ratio is at or below a threshold. The attack count is kept on the unit
 * in attackCounter, not in this object.
 */
using System.Collections.Generic;
using taltalia.abilities.events;
using taltalia.abilities.logic;
using taltalia.model;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class HealingTeleportation : AbilityLogic
	{
		private double healthLow;

		private double healMul;

		public HealingTeleportation(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				switch (parameter.Key)
				{
				case "HealthLow":
					healthLow = ParseDoublePercent(parameter.Value);
					break;
				case "HealMul":
					healMul = ParseDoublePercent(parameter.Value);
					break;
				}
			}
		}

		public override double OnAttackEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit target, double damage)
		{
			attacker.attackCounter++;
			// The counter resets on reaching 2, so a heal of MaxHP times healMul fires on attacks
			// 2, 4, 6 and so on.
			if (attacker.attackCounter >= 2)
			{
				attacker.attackCounter = 0;
				AbilityEvent abilityEvent = CreateDefaultEvent(attacker, 0);
				// SubParam is a coin flip between 1 and 0 that is sent with the event.
				abilityEvent.SubParam = ((BeardUtil.GetRandomNumber(1, 100) <= 50) ? 1 : 0);
				game.OnUnitHeal(attacker, attacker.MaxHP * healMul);
				abilityEvent.AddStatus(attacker);
				game.AddAbilityEvent(abilityEvent);
			}
			return damage;
		}

		public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
		{
			// A unit with HP 200 of MaxHP 1000 has a ratio of 0.2, so a threshold of 0.25 allows
			// use.
			if (initiator.HP / initiator.MaxHP <= healthLow)
			{
				return true;
			}
			return false;
		}
	}
}
