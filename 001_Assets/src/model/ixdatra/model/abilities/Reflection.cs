/*
 * Defends its holder when a chance roll passes by splitting incoming damage: a fraction goes back
 * to the attacker as a melee hit and the rest is taken.
 */
using System.Collections.Generic;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class Reflection : AbilityLogic
	{
		private double reflectionMul;

		public Reflection(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				switch (parameter.Key)
				{
				case "DamageReflectionMul":
					reflectionMul = ParseDoublePercent(parameter.Value);
					break;
				}
			}
		}

		public override double OnDefendEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit myself, double damage, AttackType type)
		{
			// With reflectionMul 0.25 a 40 hit splits into 10 reflected and 30 taken. Above 1, the
			// taken part would be negative and is clamped to 0.
			double reflected = damage * reflectionMul;
			damage -= reflected;
			if (damage < 0.0)
			{
				damage = 0.0;
			}
			// Nothing is reflected or reported when the product is zero, e.g. for a zero-damage
			// hit.
			if (reflected > 0.0)
			{
				game.OnUnitAttack(myself, attacker, reflected, AttackType.MELEE, false);
				game.AddAbilityEvent(CreateDefaultUseAbilityEvent(myself, attacker));
			}
			return damage;
		}

		public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
		{
			return BeardUtil.GetRandomNumber(1, 100) <= initiator.GetSuccessSkillRate(base.Chance);
		}
	}
}
