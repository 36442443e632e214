/*
 * Serializable ranking entry that pairs a fighter ID with its position and power.
 */
using ProtoBuf;

namespace taltalia.model
{
    [ProtoContract]
    public class SharedRankedFighter
    {
        [ProtoMember(1)]
        public long ID { get; set; }

        [ProtoMember(2)]
        public int Position { get; set; }

        [ProtoMember(3)]
        public long Power { get; set; }
    }
}
