/*
 * Hero ability that, before the game starts, gives the fighter's hero unit a permanent effect
 * holding the upgrade value as HealthReg. On each over-time call, it heals MaxHP times HealthReg
 * while the unit is below max HP, and it returns whether it healed.
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.network.data;

namespace ixdatra.model.abilities.heroes
{
	public class HeroSelfHealthReg : AbilityLogic
	{
		public HeroSelfHealthReg (int id, int chance, Dictionary<string,string> parameters) : base(id, chance, parameters)
		{
		}

		public override void OnPreGame (SharedGame game, SharedFighter fighter, HeroAbilityUpgradeTemplate upgrade)
		{
			var abilityEvent = CreateDefaultEvent(fighter.HeroUnit, 0);
			var effect = CreateDefaultEffect(-1, 0);
			effect.HealthReg = upgrade.Value;
			fighter.HeroUnit.AddEffect(effect);
			abilityEvent.AddStatus(fighter.HeroUnit, effect);
			game.AddAbilityEvent(abilityEvent);
		}

		public override bool OnOverTimeUse (SharedGame game, SharedArenaUnit owner, SharedAbilityEffect effect)
		{
			if (!owner.IsAtMaxHP())
			{
				// For example, MaxHP 500 and HealthReg 0.02 heal 10 per call.
				double heal = owner.MaxHP*effect.HealthReg;
				game.OnUnitHeal(owner, heal);
				return true;
			}
			return false;
		}
	}
}
