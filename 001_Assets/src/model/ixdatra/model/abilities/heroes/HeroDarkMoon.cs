/*
 * When the hero uses it, puts this ability's effect on each target that does not already have it,
 * lasting the upgrade's Value in whole seconds. The newly affected units are reported in one
 * event.
 */
using System.Collections.Generic;
using taltalia.interfaces;
using taltalia.abilities;
using taltalia.model;
using taltalia.network.data;
using taltalia.abilities.logic;
using taltalia.abilities.events;

namespace ixdatra.model.abilities.heroes
{
	public class HeroDarkMoon : AbilityLogic
	{
		public HeroDarkMoon(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
		}

		public override void OnUseHero(SharedGame game, SharedArenaUnit hero, List<SharedUnitTarget> targets,
			RequestHeroAbility data, HeroAbilityUpgradeTemplate upgrade)
		{
			// The cast truncates Value, so 4.9 gives 4 seconds.
			int seconds = (int)upgrade.Value;
			AbilityEvent evt = this.CreateDefaultEvent(hero);
			targets.ForEach(target =>
			{
				SharedAbilityEffect effect = target.Unit.GetEffect(this.ID);
				if (effect == null)
				{
					effect = this.CreateDefaultEffect(seconds);
					target.Unit.AddEffect(effect);
					evt.AddStatus(target.Unit, effect);
				}
			});

			game.AddAbilityEvent(evt);
		}
	}
}
