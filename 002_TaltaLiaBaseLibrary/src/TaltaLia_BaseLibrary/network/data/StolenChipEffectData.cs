/*
 * Protobuf contract for packet 27, describing a stolen chip effect by the owner's long ID, the
 * chip kind, a count and the ability ID behind it.
 */
using ProtoBuf;
using taltalia.interfaces;
using taltalia.enums;

namespace taltalia.network.data
{
    [ProtoContract]
    public class StolenChipEffectData : IData
    {
        [ProtoMember(1)]
        public long OwnerID { get; set; }

        [ProtoMember(2)]
        public ChipKind Type { get; set; }

        [ProtoMember(3)]
        public int Count { get; set; }

        [ProtoMember(4)]
        public int AbilityID { get; set; }

        public override byte GetID() { return SharedCore.PACKET_STOLEN_CHIP_EFFECT; }
    }
}
