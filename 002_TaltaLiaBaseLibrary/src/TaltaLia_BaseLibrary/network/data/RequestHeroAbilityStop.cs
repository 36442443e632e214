/*
 * Protobuf contract for request 15; both the ability ID and the single target are marked required,
 * so a zero ID is still written.
 */
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model;

namespace taltalia.network.data
{
    [ProtoContract]
    public class RequestHeroAbilityStop : IData
    {
        [ProtoMember(1, IsRequired = true)]
        public int ID { get; set; }

        [ProtoMember(2, IsRequired = true)]
        public SharedUnitTarget Target { get; set; }


        public override byte GetID() { return SharedCore.REQUEST_HERO_ABILITY_STOP; }
    }
}
