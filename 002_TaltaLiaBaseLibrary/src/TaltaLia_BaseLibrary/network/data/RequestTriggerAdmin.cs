/*
 * Protobuf contract for request 255: a required admin trigger and an optional int parameter that
 * reads as zero when absent.
 */
using ProtoBuf;
using taltalia.interfaces;
using taltalia.enums;

namespace taltalia.network.data
{
    [ProtoContract]
    public class RequestTriggerAdmin : IData
    {
        [ProtoMember(1, IsRequired = true)]
        public AdminTrigger Event { get; set; }

        [ProtoMember(2)]
        public int SubParam { get; set; }

        public override byte GetID() { return SharedCore.REQUEST_TRIGGER_ADMIN; }
    }
}
