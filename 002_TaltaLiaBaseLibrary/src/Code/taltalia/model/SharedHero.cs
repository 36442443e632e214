/*
 * Serializable hero state. ID and UpgradeLevel are marked IsRequired, so protobuf-net writes them
 * even when they are zero. The hero also carries worn items, ability upgrades and a power value.
 */
using System.Collections.Generic;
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
    public class SharedHero
    {

        [ProtoMember(1, IsRequired = true)]
        public int ID { get; set; }

        [ProtoMember(2, IsRequired = true)]
        public int UpgradeLevel { get; set; }

        [ProtoMember(3)]
        public List<SharedItem> WearedItems { get; set; }

        [ProtoMember(4)]
        public List<SharedAbilityUpgrade> AbilityUps { get; set; }

        [ProtoMember(5)]
        public long Power { get; set; }
    }
}
