/*
 * When used, records one ability event lasting the configured duration that lists each chosen
 * target except those whose template is in the ignore list. No effect is added to the units here.
 */
using System;
using System.Collections.Generic;
using taltalia.interfaces;
using taltalia.abilities;
using taltalia.model;
using taltalia.enums;
using taltalia.network.data;
using taltalia.abilities.logic;
using taltalia.abilities.events;

namespace ixdatra.model.abilities
{
	public class ZombieRoot : AbilityLogic
	{
		private int duration;
		/// <summary>
		/// Starts empty so that Contains works when no "IgnoreTarget" key is given. The parameter
		/// replaces this list instead of adding to it.
		/// </summary>
		private List<int> ignoreTargets = new List<int>();

		public ZombieRoot(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> entry in parameters)
			{
				switch (entry.Key)
				{
					case "IgnoreTarget":
						this.ignoreTargets = this.ParseIntList(entry.Value);
						break;

					case "Duration":
						this.duration = this.ParseInt(entry.Value);
						break;
				}
			}
		}

		public override void OnUse(SharedGame game, SharedArenaUnit initiator, List<SharedUnitTarget> targets, RequestUnitAbility data)
		{
			AbilityEvent evt = this.CreateDefaultEvent(initiator, this.duration);
			targets.ForEach(target =>
			{
				if (!this.ignoreTargets.Contains(target.Unit.TemplateID))
				{
					evt.AddStatus(target.Unit, null);
				}
			});

			game.AddAbilityEvent(evt);
		}
	}
}
