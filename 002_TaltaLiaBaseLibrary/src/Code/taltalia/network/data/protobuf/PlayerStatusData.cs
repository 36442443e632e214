/*
 * Network message with ID 1 reporting a player status and an integer size.
 */
using ProtoBuf;
using taltalia.interfaces;
using taltalia.enums;
using taltalia.utils;

namespace taltalia.network.data
{
    [ProtoContract]
    public class PlayerStatusData : IData
    {
        [ProtoMember(1)]
        public PlayerStatus Status { get; set; }

        [ProtoMember(2)]
        public int Size { get; set; }



        public override byte GetID()
        {
            return 1;
        }
    }
}
