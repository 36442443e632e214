/*
 * Event for a planted line: the three cell indexes set to one Kind so that a move exists.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.enums;

namespace taltalia.field.events
{
    [ProtoContract]
    public class EvtSneaky : EvtBase
    {
        [ProtoMember(1)]
        public List<int> Indexes { get; set; }

        [ProtoMember(2)]
        public ChipKind Kind { get; set; }
    }
}
