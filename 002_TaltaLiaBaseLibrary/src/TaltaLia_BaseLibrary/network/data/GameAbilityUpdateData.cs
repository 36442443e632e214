/*
 * Protobuf contract for packet 23, carrying the statuses of units affected by an ability update.
 */
using ProtoBuf;
using taltalia.interfaces;
using System.Collections.Generic;
using taltalia.abilities;

namespace taltalia.network.data
{
	[ProtoContract]
	public class GameAbilityUpdateData : IData
	{
		[ProtoMember(1)]
		public List<UnitStatus> Affected { get; set; }

		public override byte GetID() { return SharedCore.PACKET_GAME_ABILITY_UPDATE; }
	}
}
