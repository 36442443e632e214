/*
 * Protobuf contract for packet 30, wrapping the summoned tunnel object.
 */
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model;

namespace taltalia.network.data
{
	[ProtoContract]
	public class SummonedTunnelData : IData
	{
        [ProtoMember(1)]
        public SharedTunnel Tunnel { get; set; }

        public override byte GetID() { return SharedCore.PACKET_SUMMONED_TUNNEL; }
	}
}
