/*
 * Hero ability that gives each target an effect raising both MaxHP and HP by MaxHP times (upgrade
 * value minus 1). Targets that already carry this ability's effect are skipped and left out of the
 * event. When the effect ends, the bonus comes off MaxHP and HP is capped at the new maximum.
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.network.data;

namespace ixdatra.model.abilities.heroes
{
	public class HeroManna : AbilityLogic
	{
		public HeroManna (int id, int chance, Dictionary<string,string> parameters)
			: base (id, chance, parameters)
		{
		}

		public override void OnUseHero (SharedGame game, SharedArenaUnit hero, List<SharedUnitTarget> targets, RequestHeroAbility data, HeroAbilityUpgradeTemplate upgrade)
		{
			var abilityEvent = this.CreateDefaultEvent(hero, 0);
			targets.ForEach(delegate(SharedUnitTarget target)
			                {
				var effect = target.Unit.GetEffect(ID);
				if (effect == null)
				{
					// The amount is computed once at cast time, so the end handler removes exactly
					// what was added; for example, MaxHP 200 and value 1.5 give 100, turning
					// 150/200 into 250/300.
					var hpAmount = target.Unit.MaxHP*(upgrade.Value - 1);
					effect = CreateDefaultEffect(-1, 0);
					effect.SetOnStart(delegate(SharedArenaUnit unit)
					                  {
						unit.HP += hpAmount;
						unit.MaxHP += hpAmount;
					});
					effect.SetOnEnd(delegate(SharedArenaUnit unit)
					                {
						unit.MaxHP -= hpAmount;
						if (unit.HP > unit.MaxHP) unit.HP = unit.MaxHP;
					});
					target.Unit.AddEffect(effect);
					abilityEvent.AddStatus(target.Unit, effect);
				}
			});
			game.AddAbilityEvent(abilityEvent);
		}
	}
}
