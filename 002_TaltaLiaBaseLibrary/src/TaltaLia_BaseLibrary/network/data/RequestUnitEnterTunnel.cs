/*
 * Protobuf contract for request 17, naming by required ID the unit that should enter a tunnel.
 */
using ProtoBuf;
using taltalia.interfaces;

namespace taltalia.network.data
{
    [ProtoContract]
    public class RequestUnitEnterTunnel : IData
    {
        [ProtoMember(1, IsRequired = true)]
        public int UnitID { get; set; }
        public override byte GetID() { return SharedCore.REQUEST_UNIT_ENTER_TUNNEL; }
    }
}
