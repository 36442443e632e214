/*
 * One entry of a SharedCollection: its Index, which Get matches, an item ID, and a Rate field
 * outside the serialized contract.
 */
using System;
using ProtoBuf;
using taltalia.utils;
using taltalia.model;

namespace taltalia.model.collections
{
    [ProtoContract]
    public class SharedCollectionItem
    {
        [ProtoMember(1)]
        public int Index { get; set; }

        [ProtoMember(2)]
        public int ID { get; set; }

        public int Rate;
    }
}
