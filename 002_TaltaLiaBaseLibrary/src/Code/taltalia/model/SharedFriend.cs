/*
 * Persistable friend record with gift availability and a sea distance. It inherits ISaveable's
 * insert and update tracking, and GiftTime has no ProtoMember attribute, so it is not serialized.
 */
using ProtoBuf;
using taltalia.enums;
using taltalia.cms.server;
using taltalia.cms;
using taltalia.model.holder;
using taltalia.utils;
using taltalia.model;
using taltalia.interfaces;

namespace taltalia.model
{
    [ProtoContract]
    public class SharedFriend : ISaveable
    {
        [ProtoMember(1)]
        public long ID { get; set; }

        [ProtoMember(2)]
        public bool IsGiftAvailable { get; set; }

        [ProtoMember(3)]
        public int SeaDistance { get; set; }

        public string GiftTime;
    }
}
