/*
 * Serializable record of one ability's ID and its upgrade level, kept in the SharedHero.AbilityUps
 * list.
 */
using ProtoBuf;
using taltalia.enums;
using taltalia.cms.server;
using taltalia.cms;
using taltalia.model.holder;
using taltalia.utils;
using taltalia.model;

namespace taltalia.model
{
    [ProtoContract]
    public class SharedAbilityUpgrade
    {
        [ProtoMember(1)]
        public int ID { get; set; }

        [ProtoMember(2)]
        public int UpgradeLevel { get; set; }
    }
}
