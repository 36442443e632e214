/*
 * Protobuf contract for packet 25, naming the hero and the effect that stopped, together with the
 * resulting unit status.
 */
using ProtoBuf;
using taltalia.interfaces;
using taltalia.abilities;

namespace taltalia.network.data
{
    [ProtoContract]
    public class HeroEffectStopData : IData
    {
        [ProtoMember(1)]
        public int HeroID { get; set; }
        [ProtoMember(2)]
        public int EffectID { get; set; }

        [ProtoMember(3)]
        public UnitStatus Status { get; set; }

        public override byte GetID() { return SharedCore.PACKET_HERO_EFFECT_STOP; }
    }
}
