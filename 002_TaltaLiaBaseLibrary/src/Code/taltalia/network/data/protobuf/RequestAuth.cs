/*
 * Request with message ID 6 giving the player's ID, the friend IDs and a sea distance; all three
 * members are marked required.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.enums;
using taltalia.utils;

namespace taltalia.network.data
{
    [ProtoContract]
    public class RequestAuth : IData
    {
        [ProtoMember(1,IsRequired=true)]
        public long ID { get; set; }

        [ProtoMember(2, IsRequired = true)]
        public List<long> Friends { get; set; }

        [ProtoMember(3, IsRequired = true)]
        public int SeaDistance { get; set; }


        public override byte GetID()
        {
            return 6;
        }
    }

}
