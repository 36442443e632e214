/*
 * Hero ability that, when its owner's hit is expected to kill the target, heals the owner by the
 * target's MaxHP times the upgrade value and records an ability event; the damage itself is
 * returned unchanged.
 */
using taltalia.enums;
using taltalia.model;
using System.Collections.Generic;
using taltalia.abilities.logic;
using taltalia.network.data;

namespace ixdatra.model.abilities.heroes
{
	
	public class HeroVampire : AbilityLogic
	{
		
		public HeroVampire (int id, int chance, Dictionary<string,string> parameters) : base(id, chance, parameters)
		{
			
		}
		
		public override double OnAttackEvent (SharedGame game, SharedArenaUnit myself, SharedArenaUnit target, double damage)
		{
			HeroAbilityUpgradeTemplate upDesc = game.GetAbilityUpgrade(myself, ID);
			if (upDesc != null && target.IsProbablyDieAfterHit(damage))
			{
				double heal = target.MaxHP * upDesc.Value;
				game.OnUnitHeal(myself, heal);
				game.AddAbilityEvent(CreateDefaultUseAbilityEvent(myself, myself));
			}
			return damage;
		}
	}
}
