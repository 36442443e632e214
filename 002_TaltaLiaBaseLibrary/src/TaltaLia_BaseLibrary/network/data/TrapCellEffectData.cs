/*
 * Protobuf contract for packet 28, listing the field cells affected by a trap effect.
 */
using ProtoBuf;
using taltalia.interfaces;
using System.Collections.Generic;
using taltalia.model;
using taltalia.field;

namespace taltalia.network.data
{
	[ProtoContract]
	public class TrapCellEffectData : IData
	{
        [ProtoMember(1)]
        public List<BeardmanFieldCell> Trapped { get; set; }

        public override byte GetID() { return SharedCore.PACKET_TRAP_CELL_EFFECT; }
	}
}
