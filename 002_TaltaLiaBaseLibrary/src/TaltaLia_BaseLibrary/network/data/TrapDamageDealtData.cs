/*
 * Protobuf contract for packet 29, listing the trap damage entries that were dealt.
 */
using ProtoBuf;
using taltalia.interfaces;
using System.Collections.Generic;
using taltalia.model;


namespace taltalia.network.data
{
	[ProtoContract]
	public class TrapDamageDealtData : IData
	{
        [ProtoMember(1)]
        public List<SharedTrapDamage> Trapped { get; set; }

        public override byte GetID() { return SharedCore.PACKET_TRAP_DAMAGE; }
	}
}
