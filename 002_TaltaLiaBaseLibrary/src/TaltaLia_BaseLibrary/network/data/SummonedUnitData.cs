/*
 * Protobuf contract for packet 11, describing a summoned unit. It also carries a wallet, the
 * ability events that were triggered, a distance and the way the unit appears.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model;
using taltalia.enums;
using taltalia.abilities.events;

namespace taltalia.network.data
{
	[ProtoContract]
	public class SummonedUnitData : IData
	{
		[ProtoMember(1)]
		public SharedArenaUnit Unit { get; set; }

        [ProtoMember(2)]
        public SharedWallet Wallet { get; set; }

        [ProtoMember(3)]
        public List<AbilityEvent> Abilities { get; set; }

		[ProtoMember(4)]
		public int Distance { get; set; }

		[ProtoMember(5)]
		public UnitAppearType AppearType { get; set; }

		public override byte GetID() { return SharedCore.PACKET_SUMMONED_UNIT; }
	}
}
