/*
 * Serializable chicken entry holding its ChickenType, a bonus type code and a percent;
 * SharedChickenHouse.Get finds it by type.
 */
using System;
using taltalia.cms;
using taltalia.cms.server;
using taltalia.enums;
using taltalia.interfaces;
using taltalia.model;
using taltalia.model.holder;
using ProtoBuf;

namespace taltalia.model
{
    [ProtoContract]
    public class SharedChick
    {
        [ProtoMember(1)]
        public int BonusType { get; set; }

        [ProtoMember(2)]
        public int Percent { get; set; }

        [ProtoMember(3)]
        public ChickenType Type { get; set; }
    }
}
