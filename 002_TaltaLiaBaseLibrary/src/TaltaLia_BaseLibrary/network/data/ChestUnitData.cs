/*
 * Protobuf contract for packet 34: a chest unit event kind, an object ID and the ID of the unit
 * carrying it.
 */
using ProtoBuf;
using taltalia.interfaces;
using taltalia.enums;
using taltalia.model;


namespace taltalia.network.data
{
	[ProtoContract]
	public class ChestUnitData : IData
	{
        [ProtoMember(1)]
        public ChestUnitEventType Type { get; set; }

        [ProtoMember(2)]
        public int ID { get; set; }

        [ProtoMember(3)]
        public int CarrierID { get; set; }

        public override byte GetID() { return SharedCore.PACKET_CHEST_UNIT; }
	}
}
