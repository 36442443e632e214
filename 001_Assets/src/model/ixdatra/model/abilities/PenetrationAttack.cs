/*
 * Hits every given target with the attacker's current attack damage as a melee attack and reports
 * all of them in one event.
 */
using System.Collections.Generic;
using taltalia.abilities.events;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.network.data;

namespace ixdatra.model.abilities
{
	public class PenetrationAttack : AbilityLogic
	{
		public PenetrationAttack(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
		}

		public override void OnUse(SharedGame game, SharedArenaUnit attacker, List<SharedUnitTarget> targets, RequestUnitAbility data)
		{
			AbilityEvent evt = CreateDefaultEvent(attacker, 0);
			// The damage is read once before the loop, so each target receives the same amount.
			double damage = attacker.GetAttackDamage();
			targets.ForEach(delegate(SharedUnitTarget target)
			{
				game.OnUnitAttack(attacker, target.Unit, damage, AttackType.MELEE, false);
				evt.AddStatus(target.Unit);
			});
			game.AddAbilityEvent(evt);
		}
	}
}
