/*
 * Request with message ID 10 that names one chest by its ID, marked required.
 */
using ProtoBuf;
using taltalia.interfaces;
using taltalia.enums;
using taltalia.utils;

namespace taltalia.network.data
{
    [ProtoContract]
    public class RequestTakeFriendReward : IData
    {
        [ProtoMember(1, IsRequired=true)]
        public int ChestID { get; set; }

        public override byte GetID()
        {
            return 10;
        }
    }

}
