/*
 * Leaves attack damage unchanged and only reports its use. It triggers when a roll from
 * GetRandomNumber(1, 100) is no greater than the attacker's success rate for the base Chance.
 */
using System.Collections.Generic;
using taltalia.abilities.logic;
using taltalia.model;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class IglogrivAttack : AbilityLogic
	{
		public IglogrivAttack(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
		}

		public override double OnAttackEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit target, double damage)
		{
			game.AddAbilityEvent(CreateDefaultUseAbilityEvent(attacker, target));
			return damage;
		}

		public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
		{
			return BeardUtil.GetRandomNumber(1, 100) <= initiator.GetSuccessSkillRate(base.Chance);
		}
	}
}
