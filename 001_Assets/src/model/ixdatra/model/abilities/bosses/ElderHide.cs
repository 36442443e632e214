/*
 * When used, puts this ability's effect on the initiator itself for the configured duration. The
 * effect is reported through an event created with CreateNonUnitAbilityEvent(0).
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
	public class ElderHide : AbilityLogic
	{
		private int duration;

		public ElderHide (int id, int chance, Dictionary<string, string> parameters)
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
			AbilityEvent e = this.CreateNonUnitAbilityEvent(0);
			SharedAbilityEffect effect = this.CreateDefaultEffect(this.duration, 0);
			// The effect is added to the initiator before it is attached to the event, so the
			// event carries the same instance the unit holds.
			initiator.AddEffect(effect);
			e.AddStatus(initiator, effect);

			game.AddAbilityEvent(e);
		}
	}
}
