/*
 * When used, puts this ability's effect for the configured duration on every target and reports
 * all of them in one event.
 */
using System.Collections.Generic;
using taltalia.interfaces;
using taltalia.abilities;
using taltalia.model;
using taltalia.network.data;
using taltalia.abilities.logic;
using taltalia.abilities.events;

namespace ixdatra.model.abilities.bosses
{
	public class SpiritControl : AbilityLogic
	{
		private int duration;

		public SpiritControl (int id, int chance, Dictionary<string, string> parameters)
			: base (id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> entry in parameters)
			{
				switch (entry.Key)
				{
					case "Duration":
						this.duration = this.ParseInt(entry.Value);
					break;
				}
			}
		}

		public override void OnUse(SharedGame game, SharedArenaUnit initiator, List<SharedUnitTarget> targets, RequestUnitAbility data)
		{
			AbilityEvent evt = this.CreateDefaultEvent(initiator);
			// Only one effect object is created and added to each target, so all targets hold that
			// same instance.
			SharedAbilityEffect effect = this.CreateDefaultEffect(this.duration);

			targets.ForEach((unitTarget) =>
			{
				unitTarget.Unit.AddEffect(effect);
				evt.AddStatus(unitTarget.Unit, effect);
			});

			game.AddAbilityEvent(evt);
		}
	}
}
