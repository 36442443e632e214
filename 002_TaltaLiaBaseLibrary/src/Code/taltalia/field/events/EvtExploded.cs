/*
 * Event for a special chip of Kind exploding at Index, with the indexes of the cells it hit.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.enums;

namespace taltalia.field.events
{
    [ProtoContract]
    public class EvtExploded : EvtBase
    {
        [ProtoMember(1)]
        public int Index { get; set; }

        [ProtoMember(2)]
        public List<int> Indexes { get; set; }

        [ProtoMember(3)]
        public ChipKind Kind { get; set; }
    }
}
