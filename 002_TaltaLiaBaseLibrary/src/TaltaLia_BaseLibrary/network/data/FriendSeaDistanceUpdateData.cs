/*
 * Protobuf contract for packet 32: a method byte and a map from long IDs to int results, which
 * protobuf-net writes as repeated key-value entries.
 */
using ProtoBuf;
using taltalia.interfaces;
using System.Collections.Generic;
using taltalia.enums;
using taltalia.abilities.events;

namespace taltalia.network.data
{
    [ProtoContract]
    public class FriendSeaDistanceUpdateData : IData
    {
        [ProtoMember(1)]
        public byte Method { get; set; }
        [ProtoMember(2)]
        public Dictionary<long, int> Results { get; set; }

        public override byte GetID() { return SharedCore.PACKET_SEADISTANCE_UPDATE; }
    }
}
