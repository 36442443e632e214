/*
 * Protobuf contract for packet 24, listing the int IDs of the units that were removed.
 */
using taltalia.interfaces;
using System.Collections.Generic;
using ProtoBuf;

namespace taltalia.network.data
{
    [ProtoContract]
    public class UnitsRemovedData : IData
    {
        [ProtoMember(1)]
        public List<int> Units { get; set; }

        public override byte GetID() { return SharedCore.PACKET_UNITS_REMOVED; }
    }
}
