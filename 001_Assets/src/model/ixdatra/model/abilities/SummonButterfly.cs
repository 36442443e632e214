/*
 * When used, spawns a configured number of units of one template and upgrade level for the user's
 * owner, and reports all of them in a single ability event. The three fields come from the
 * parameter dictionary, and a missing key leaves its field at 0.
 */
using System.Collections.Generic;
using taltalia.enums;
using taltalia.interfaces;
using taltalia.abilities;
using taltalia.model;
using taltalia.network.data;
using taltalia.abilities.logic;
using taltalia.abilities.events;

namespace ixdatra.model.abilities
{
	public class SummonButterfly : AbilityLogic
	{	
        private int summonID;
		private int summonCount;
        private int summonUpLevel;

		public SummonButterfly(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> entry in parameters)
			{
				switch (entry.Key)
				{
					case "SummonID":
						this.summonID = this.ParseInt(entry.Value);
					    break;

				    case "SummonUpLevel":
				        this.summonUpLevel = this.ParseInt(entry.Value);
				        break;

				    case "SummonCount":
						this.summonCount = this.ParseInt(entry.Value);
					    break;
				}
			}
		}

		public override void OnUse (SharedGame game, SharedArenaUnit myself, RequestUnitAbility data)
		{
			AbilityEvent evt = this.CreateDefaultEvent(myself);
			// With summonCount 3, three units are created and spawned with data.SubID, and each is
			// added to the same event. A count of 0 or less spawns none, but the empty event is
			// still added.
			for (int i = 0; i < this.summonCount; ++i)
			{
				SharedArenaUnit summon = game.CreateUnit(myself.OwnerID, this.summonID, this.summonUpLevel, ArenaUnitType.UNIT);
				game.SpawnUnit(summon, data.SubID, UnitAppearType.ABILITY_SUMMON);
				evt.AddStatus(summon, null);
			}

			game.AddAbilityEvent(evt);
		}
	}
}
