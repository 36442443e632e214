/*
 * Request with message ID 1 to enter an arena. It carries the selected units, tower upgrade, user
 * ID, chosen hero, and the player's level, experience, win count and total games. Every member is
 * marked IsRequired, so protobuf-net writes each one even at its default value.
 * SharedFighter.JoinData keeps this request.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using taltalia.enums;
using taltalia.interfaces;
using taltalia.model;
using taltalia.utils;
using ProtoBuf;

namespace taltalia.network.data
{
    [ProtoContract]
    public class RequestJoinArena : IData
    {
        [ProtoMember(1, IsRequired = true)]
        public List<SharedClientUnit> SelectedUnits { get; set; }
        [ProtoMember(2, IsRequired = true)]
        public int TowerUpgrade { get; set; }
        [ProtoMember(3, IsRequired = true)]
        public long UserID { get; set; }
        [ProtoMember(4, IsRequired = true)]
        public SharedHero SelectedHero { get; set; }
        [ProtoMember(5, IsRequired = true)]
        public int Level { get; set; }
        [ProtoMember(6, IsRequired = true)]
        public int Experience { get; set; }
        [ProtoMember(7, IsRequired = true)]
        public int WinCount { get; set; }
        [ProtoMember(8, IsRequired = true)]
        public int TotalGames { get; set; }

        public override byte GetID()
        {
            return 1;
        }
    }
}
