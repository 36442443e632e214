/*
 * Protobuf contract for packet 31, confirming by required unit ID that a unit entered a tunnel.
 */
using ProtoBuf;
using taltalia.interfaces;

namespace taltalia.network.data
{
    [ProtoContract]
    public class UnitEnteredTunnelData : IData
    {
        [ProtoMember(1, IsRequired = true)]
        public int UnitID { get; set; }

        public override byte GetID() { return SharedCore.PACKET_UNIT_ENTERED_TUNNEL; }
    }
}
