/*
 * On an attack, records a use-ability event from the hero to the target when a random roll is at
 * most the hero's upgrade Value. The damage is returned unchanged.
 */
using System.Collections.Generic;
using taltalia.interfaces;
using taltalia.abilities;
using taltalia.model;
using taltalia.network.data;
using taltalia.abilities.logic;
using taltalia.abilities.events;
using taltalia.tools;

namespace ixdatra.model.abilities.heroes
{
	public class HeroBeastAttack : AbilityLogic
	{
		public HeroBeastAttack(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
		}

		public override double OnAttackEvent(SharedGame game, SharedArenaUnit myself, SharedArenaUnit target, double damage)
		{
			HeroAbilityUpgradeTemplate upgrade = game.GetAbilityUpgrade(myself, this.ID);
			// Without an upgrade for this ability, no event is recorded. Value is truncated to an
			// int, so 35.7 acts as 35.
			if (upgrade != null && BeardUtil.GetRandomNumber(100) <= (int)upgrade.Value)
				game.AddAbilityEvent(this.CreateDefaultUseAbilityEvent(myself, target));

			return damage;
		}
	}
}
