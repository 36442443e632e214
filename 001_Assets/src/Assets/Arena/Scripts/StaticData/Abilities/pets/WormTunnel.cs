/*
 * Pet ability that opens a tunnel for the user's fighter from the request's SubID to SubID plus
 * Distance, then broadcasts it. A fighter holds at most one tunnel, so further uses do nothing
 * while one exists.
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.network.data;

namespace ixdatra.model.abilities.pets
{
	public class WormTunnel : AbilityLogic
	{
		private int distance;

		public WormTunnel (int id, int chance, Dictionary<string,string> parameters)
			: base (id, chance, parameters)
		{
			foreach (var keyValue in parameters)
			{
				switch (keyValue.Key)
				{
					case "Distance":
						distance = ParseInt(keyValue.Value);
						break;
				}
			}
		}

		public override void OnUse (SharedGame game, SharedArenaUnit attacker, RequestUnitAbility data)
		{
			var fighter = game.GetFighter(attacker.OwnerID);
			if (fighter.Tunnel == null)
			{
				// For example, SubID 3 and Distance 4 give a tunnel from 3 to 7.
				fighter.Tunnel = new SharedTunnel
				                   {
					OwnerID = fighter.ID,
					Start = data.SubID,
					End = data.SubID + distance
				};
				game.BroadcastData(new SummonedTunnelData
				                   {
					Tunnel = fighter.Tunnel
				});
			}
		}
	}
}
