/*
 * Protobuf contract for packet 14, pairing the acting unit's ID with the ability events its
 * ability produced.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.abilities.events;
using taltalia.model;

namespace taltalia.network.data
{
	[ProtoContract]
	public class UsedAbilityData : IData
	{
		[ProtoMember(1)]
		public int UnitID { get; set; }
		[ProtoMember(2)]
		public List<AbilityEvent> Abilities { get; set; }

		public override byte GetID() { return SharedCore.PACKET_USED_ABILITY; }
	}
}
