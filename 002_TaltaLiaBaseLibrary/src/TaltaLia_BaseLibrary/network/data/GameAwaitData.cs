/*
 * Protobuf contract for the game-await packet, code 33. For each side it holds the army together
 * with that player's join request. It also carries the field cells, the units on the field and a
 * timeout value.
 */
using ProtoBuf;
using taltalia.interfaces;
using System.Collections.Generic;
using taltalia.model;
using taltalia.@field;

namespace taltalia.network.data
{
    [ProtoContract]
    public class GameAwaitData : IData
    {
        [ProtoMember(1)]
        public SharedArmy Player1 { get; set; }
        /// <summary>
        /// Embeds the request object itself, so any layout change to RequestJoinArena also changes
        /// this packet's layout.
        /// </summary>
        [ProtoMember(2)]
        public RequestJoinArena Player1Data { get; set; }

        [ProtoMember(3)]
        public SharedArmy Player2 { get; set; }
        [ProtoMember(4)]
        public RequestJoinArena Player2Data { get; set; }

        [ProtoMember(5)]
        public List<BeardmanFieldCell> Cells { get; set; }
        [ProtoMember(6)]
        public List<SharedArenaUnit>   Units { get; set; }

        [ProtoMember(7)]
        public int TimeOutTime { get; set; }

        public override byte GetID() { return SharedCore.PACKET_GAME_AWAIT; }

    }
}
