/*
 * Protobuf contract for packet 26: the hero's ID plus the ability events produced when that hero
 * used an ability.
 */
using ProtoBuf;
using taltalia.interfaces;
using System.Collections.Generic;
using taltalia.abilities.events;
using taltalia.model;

namespace taltalia.network.data
{
    [ProtoContract]
    public class HeroUsedAbilityData : IData
    {
        [ProtoMember(1)]
        public int HeroID { get; set; }
        [ProtoMember(2)]
        public List<AbilityEvent> Abilities { get; set; }

        public override byte GetID() { return SharedCore.PACKET_HERO_USED_ABIL; }
    }
}
