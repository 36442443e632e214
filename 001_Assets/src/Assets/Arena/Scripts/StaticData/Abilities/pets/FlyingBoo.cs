/*
 * Pet ability that puts an effect lasting Duration on each target, flagged to be removed when the
 * unit takes damage, and reports all targets in one event from the user. The overload with no
 * targets only sends that event.
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.network.data;

namespace ixdatra.model.abilities.pets
{
	public class FlyingBoo : AbilityLogic
	{
		private int duration;

		public FlyingBoo (int id, int chance, Dictionary<string,string> parameters)
			: base (id, chance, parameters)
		{
			foreach (var keyValue in parameters)
			{
				switch (keyValue.Key)
				{
					case "Duration":
						// Duration stays 0 when the parameter is missing.
						duration = ParseInt(keyValue.Value);
						break;
				}
			}
		}

		public override void OnUse (SharedGame game, SharedArenaUnit attacker, List<SharedUnitTarget> targets, RequestUnitAbility data)
		{
			var abilityEvent = CreateDefaultEvent(attacker, 0);
			targets.ForEach(delegate(SharedUnitTarget target)
			                {
				// Unlike the hero abilities, this does not look for an existing effect before
				// creating one.
				var effect = CreateDefaultEffect(duration, 0);
				effect.IsRemovedUponReceiveDamage = true;
				target.Unit.AddEffect(effect);
				abilityEvent.AddStatus(target.Unit, effect);
			});
			game.AddAbilityEvent(abilityEvent);
		}

		public override void OnUse (SharedGame game, SharedArenaUnit attacker, RequestUnitAbility data)
		{
			game.AddAbilityEvent(CreateDefaultEvent(attacker, 0));
		}
	}
}
