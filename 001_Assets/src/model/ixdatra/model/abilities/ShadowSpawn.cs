/*
 * When its owner spawns, sends one event whose SubParam is a random number from GetRandomNumber(1,
 * placeCountMax). It changes no unit state itself.
 */
using System.Collections.Generic;
using taltalia.abilities.events;
using taltalia.abilities.logic;
using taltalia.model;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class ShadowSpawn : AbilityLogic
	{
		/// <summary>
		/// Read from PlaceCountMax; it stays 0 when the key is absent and is still passed as the
		/// upper bound.
		/// </summary>
		private int placeCountMax;

		public ShadowSpawn(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				switch (parameter.Key)
				{
				case "PlaceCountMax":
					placeCountMax = ParseInt(parameter.Value);
					break;
				}
			}
		}

		public override void OnOwnerSpawn(SharedGame game, SharedArenaUnit owner)
		{
			AbilityEvent abilityEvent = CreateDefaultEvent(owner, 0);
			abilityEvent.SubParam = BeardUtil.GetRandomNumber(1, placeCountMax);
			game.AddAbilityEvent(abilityEvent);
		}
	}
}
