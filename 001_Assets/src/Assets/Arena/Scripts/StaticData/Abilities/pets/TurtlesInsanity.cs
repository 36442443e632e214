/*
 * Pet ability that only sends one event from the user, carrying Duration and a null status for
 * each target; it adds no effect in this code.
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.network.data;

namespace ixdatra.model.abilities.pets
{
	public class TurtlesInsanity : AbilityLogic
	{
		private int duration;

		public TurtlesInsanity (int id, int chance , Dictionary<string,string> parameters)
			: base (id, chance, parameters)
		{
			foreach (var keyValue in parameters)
			{
				switch (keyValue.Key)
				{
					case "Duration":
						// Duration goes to CreateDefaultEvent rather than to an effect, and it
						// stays 0 when the parameter is absent.
						duration = ParseInt(keyValue.Value);
						break;
				}
			}
		}

		public override void OnUse (SharedGame game, SharedArenaUnit attacker, List<SharedUnitTarget> targets, RequestUnitAbility data)
		{
			var abilityEvent = CreateDefaultEvent(attacker, duration);
			targets.ForEach(delegate(SharedUnitTarget target)
			                {
				abilityEvent.AddStatus(target.Unit, null);
			});
			game.AddAbilityEvent(abilityEvent);
		}
	}
}
