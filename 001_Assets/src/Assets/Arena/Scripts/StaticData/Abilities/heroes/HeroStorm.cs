/*
 * Hero ability whose logic only sends one ability event from the hero, listing every target with a
 * null status; it adds no effect and changes no stats.
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.network.data;

namespace ixdatra.model.abilities.heroes
{
	public class HeroStorm : AbilityLogic
	{
		public HeroStorm (int id, int chance, Dictionary<string,string> parameters) : base(id, chance, parameters)
		{
		}
		
		public override void OnUseHero (SharedGame game, SharedArenaUnit hero, List<SharedUnitTarget> targets , RequestHeroAbility data, HeroAbilityUpgradeTemplate upgrade)
		{
			var evt = CreateDefaultEvent(hero, 0);
			// An empty target list still sends the event.
			targets.ForEach(delegate(SharedUnitTarget target)
			                {
				evt.AddStatus(target.Unit, null);
			});
			
			game.AddAbilityEvent(evt);
		}
	}
}
