/*
 * When used, creates one unit of the configured template and upgrade level for the initiator's
 * owner, spawns it with the request's SubID, and records a use-ability event from the initiator to
 * the summon.
 */
using System.Collections.Generic;
using taltalia.interfaces;
using taltalia.abilities;
using taltalia.model;
using taltalia.enums;
using taltalia.network.data;
using taltalia.abilities.logic;
using taltalia.abilities.events;

namespace ixdatra.model.abilities.bosses
{
	public class SpiritSummon : AbilityLogic
	{
		private int unitId;
		/// <summary>
		/// Read from the "SummonUpgadeLevel" key, spelled as the parameter data spells it. Any
		/// other spelling leaves this field at 0.
		/// </summary>
		private int upgadeLevel;

		public SpiritSummon (int id, int chance, Dictionary<string, string> parameters)
			: base (id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> entry in parameters)
			{
				switch (entry.Key)
				{
					case "SummonUnit":
						this.unitId = this.ParseInt(entry.Value);
					break;

					case "SummonUpgadeLevel":
						this.upgadeLevel = this.ParseInt(entry.Value);
					break;
				}
			}
		}

		public override void OnUse(SharedGame game, SharedArenaUnit initiator, RequestUnitAbility data)
		{
			SharedArenaUnit summon = game.CreateUnit(initiator.OwnerID, this.unitId, this.upgadeLevel, ArenaUnitType.UNIT);
			game.SpawnUnit(summon, data.SubID, UnitAppearType.ABILITY_SUMMON);
			game.AddAbilityEvent(this.CreateDefaultUseAbilityEvent(initiator, summon));
		}
	}
}
