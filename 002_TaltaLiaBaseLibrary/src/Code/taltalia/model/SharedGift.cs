/*
 * Serializable gift record holding an ID and the sender's friend ID. Time is kept outside the
 * serialized fields and is left out of ToString.
 */
using System;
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
    public class SharedGift
    {
        [ProtoMember(1)]
        public int ID { get; set; }

        [ProtoMember(2)]
        public long FriendID { get; set; }

        public string Time;

        public override string ToString()
        {
            return String.Format("Gift(id:{0} sender:{1})", ID, FriendID);
        }
    }
}
