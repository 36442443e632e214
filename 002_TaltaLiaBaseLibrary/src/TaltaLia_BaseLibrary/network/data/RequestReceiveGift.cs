/*
 * Protobuf contract for request 2, naming the gift to claim by its required ID.
 */
using ProtoBuf;
using taltalia.interfaces;

namespace taltalia.network.data
{
    [ProtoContract]
    public class RequestReceiveGift : IData
    {
        [ProtoMember(1, IsRequired = true)]
        public int GiftID { get; set; }

        public override byte GetID() { return SharedCore.REQUEST_RECEIVE_GIFT; }

    }
}
