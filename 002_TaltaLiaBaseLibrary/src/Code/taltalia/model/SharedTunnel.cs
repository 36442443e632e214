/*
 * Serializable tunnel of one owner, given by start and end integers; SharedFighter.Tunnel holds
 * one.
 */
using ProtoBuf;
using taltalia.enums;

namespace taltalia.model
{
    [ProtoContract]
    public class SharedTunnel
    {
        [ProtoMember(1)]
        public long OwnerID { get; set; }

        [ProtoMember(2)]
        public int Start { get; set; }

        [ProtoMember(3)]
        public int End { get; set; }
    }
}
