/*
 * Defends its holder when a chance roll passes. It cuts incoming damage by a fixed fraction and
 * emits an event that carries a duration in seconds.
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class MasterShield : AbilityLogic
	{
		private double reductionMul;

		private double atkSpdMul;

		private int duration;

		public MasterShield(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				switch (parameter.Key)
				{
				case "DamageReductionMul":
					reductionMul = ParseDoublePercent(parameter.Value);
					break;
				case "AtkSpdMul":
					atkSpdMul = ParseDoublePercent(parameter.Value);
					break;
				case "Duration":
					duration = ParseInt(parameter.Value);
					break;
				}
			}
		}

		public override double OnDefendEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit unit, double damage, AttackType type)
		{
			// The cut is proportional: with reductionMul 0.4 a 50 hit loses 20 and becomes 30. A
			// multiplier above 1 would make the result negative, which the clamp below turns into
			// 0.
			double reduction = damage * reductionMul;
			damage -= reduction;
			if (damage < 0.0)
			{
				damage = 0.0;
			}
			// The event is built by hand, not with CreateDefaultEvent, and fills only the attacker
			// ID, the ability ID and Seconds from duration.
			AbilityEvent evt = new AbilityEvent
			{
				AttackerID = attacker.ID,
				AbilityID = base.ID,
				Seconds = duration
			};
			game.AddAbilityEvent(evt);
			return damage;
		}

		public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
		{
			// Passes when the roll from GetRandomNumber(1, 100) is no greater than the holder's
			// success rate for Chance.
			return BeardUtil.GetRandomNumber(1, 100) <= initiator.GetSuccessSkillRate(base.Chance);
		}
	}
}
