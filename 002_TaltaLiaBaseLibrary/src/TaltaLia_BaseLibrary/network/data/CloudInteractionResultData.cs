/*
 * Protobuf contract for packet 35, pairing a unit ID with a cloud ID.
 */
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model;

namespace taltalia.network.data
{
	[ProtoContract]
	public class CloudInteractionResultData : IData
	{
        [ProtoMember(1)]
        public int UnitID { get; set; }

        [ProtoMember(2)]
        public int CloudID { get; set; }

        public override byte GetID() { return SharedCore.PACKET_CLOUD_UNIT; }
	}
}
