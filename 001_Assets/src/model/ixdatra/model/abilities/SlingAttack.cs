/*
 * Ignores the incoming damage and instead deals a fraction of the target's current HP.
 */
using System.Collections.Generic;
using taltalia.abilities.logic;
using taltalia.model;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class SlingAttack : AbilityLogic
	{
		private double healthReduce;

		public SlingAttack(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				switch (parameter.Key)
				{
				case "HealthReduce":
					healthReduce = ParseDoublePercent(parameter.Value);
					break;
				}
			}
		}

		public override double OnAttackEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit target, double damage)
		{
			// The amount uses current HP, not MaxHP. With healthReduce 0.2, a target at 500 HP
			// takes 100, then 80 at 400, so each hit is smaller than the last.
			damage = target.HP * healthReduce;
			game.AddAbilityEvent(CreateDefaultUseAbilityEvent(attacker, target));
			return damage;
		}

		public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
		{
			return BeardUtil.GetRandomNumber(1, 100) <= initiator.GetSuccessSkillRate(base.Chance);
		}
	}
}
