/*
 * Pet ability that gives each target an effect lasting Duration and reports them in an event not
 * tied to a unit. While a unit holds the effect, each incoming hit of any attack type is cancelled
 * when GetRandomNumber(100) is at most Rate.
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.network.data;
using taltalia.tools;

namespace ixdatra.model.abilities.pets
{
	public class PigLuck : AbilityLogic
	{
		private int duration;
		private int rate;

		public PigLuck (int id, int chance, Dictionary<string,string> parameters)
			: base (id, chance, parameters)
		{
			foreach (var keyValue in parameters)
			{
				switch (keyValue.Key)
				{
					case "Duration":
						duration = ParseInt(keyValue.Value);
						break;
					case "Rate":
						// The parsed percent is truncated to an int, so any fraction is dropped
						// before it is compared with the roll.
						rate = (int)ParseDoublePercent(keyValue.Value);
						break;
				}
			}
		}

		public override void OnUse (SharedGame game, List<SharedUnitTarget> targets, RequestUseAbility data)
		{
			var abilityEvent = CreateNonUnitAbilityEvent(duration);
			targets.ForEach(delegate(SharedUnitTarget target)
			                {
				var effect = CreateDefaultEffect(duration, 0);
				target.Unit.AddEffect(effect);
				abilityEvent.AddStatus(target.Unit, effect);
			});
			game.AddAbilityEvent(abilityEvent);
		}

		public override double OnDefendEvent (SharedGame game, SharedArenaUnit attacker, SharedArenaUnit myself, double damage, AttackType type)
		{
			var effect = myself.GetEffect(ID);
			if (effect != null && BeardUtil.GetRandomNumber(100) <= rate)
			{
				damage = 0;
			}
			return damage;
		}
	}
}
