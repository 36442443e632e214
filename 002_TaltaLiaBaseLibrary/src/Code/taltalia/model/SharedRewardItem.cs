/*
 * Serializable reward entry made of an item ID and a count.
 */
using ProtoBuf;

namespace taltalia.model
{
    [ProtoContract]
    public class SharedRewardItem
    {
        [ProtoMember(1)]
        public int ID { get; set; }

        [ProtoMember(2)]
        public int Count { get; set; }
    }
}
