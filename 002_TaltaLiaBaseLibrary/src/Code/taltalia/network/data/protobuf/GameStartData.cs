/*
 * Network message with ID 3, the same ID RequestTurnData returns. It carries a turn ID, a turn
 * time and a list of ability events.
 */
using System.Collections.Generic;
using taltalia.abilities.events;
using taltalia.enums;
using taltalia.interfaces;
using taltalia.utils;
using ProtoBuf;

namespace taltalia.network.data
{
    [ProtoContract]
    public class GameStartData : IData
    {
        [ProtoMember(1)]
        public long TurnID { get; set; }
        [ProtoMember(2)]
        public int TurnTime { get; set; }
        [ProtoMember(3)]
        public List<AbilityEvent> Abilities { get; set; }



        public override byte GetID()
        {
            return 3;
        }
    }

}
