/*
 * Serializable worn item: an ID, an upgrade level and a list of secondary stat parameters.
 */
using System.Collections.Generic;
using taltalia.enums;
using ProtoBuf;

namespace taltalia.model
{
    [ProtoContract]
    public class SharedItem
    {
        [ProtoMember(1)]
        public int ID { get; set; }

        [ProtoMember(2)]
        public int UpgradeLevel { get; set; }

        [ProtoMember(3)]
        public List<SharedItemSecondParam> StatParameters { get; set; }

    }
}
