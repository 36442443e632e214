/*
 * Hero ability that gives every target not yet carrying its effect a permanent effect with
 * HealthReg set to the upgrade value. Each holder is then healed by MaxHP times HealthReg on every
 * over-time call while it is below max HP.
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.network.data;

namespace ixdatra.model.abilities.heroes
{
	public class HeroSymbolOfRegen : AbilityLogic
	{
		public HeroSymbolOfRegen (int id, int chance, Dictionary<string,string> parameters) : base(id, chance, parameters)
		{
		}
		
		public override void OnUseHero (SharedGame game, SharedArenaUnit hero, List<SharedUnitTarget> targets, RequestHeroAbility data, HeroAbilityUpgradeTemplate upgrade)
		{
			var evt = CreateDefaultEvent(hero, 0);
			targets.ForEach(delegate(SharedUnitTarget target)
			                {
				var effect = target.Unit.GetEffect(ID);
				// Using the ability again on a unit that already has the effect neither stacks nor
				// refreshes it.
				if (effect == null)
				{
					effect = CreateDefaultEffect(-1, 0);
					effect.HealthReg = upgrade.Value;
					target.Unit.AddEffect(effect);
					evt.AddStatus(target.Unit, effect);
				}
			});
			
			game.AddAbilityEvent(evt);
		}

		public override bool OnOverTimeUse (SharedGame game, SharedArenaUnit owner, SharedAbilityEffect effect)
		{
			if (!owner.IsAtMaxHP())
			{
				// For example, MaxHP 300 and HealthReg 0.05 heal 15; the method returns false at
				// full HP.
				double heal = owner.MaxHP*effect.HealthReg;
				game.OnUnitHeal(owner, heal);
				return true;
			}
			return false;
		}
	}
}
