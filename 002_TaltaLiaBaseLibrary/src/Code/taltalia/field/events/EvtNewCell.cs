/*
 * Event for a new chip of Kind appearing in cell Index during a refill.
 */
using ProtoBuf;
using taltalia.enums;

namespace taltalia.field.events
{
    [ProtoContract]
    public class EvtNewCell : EvtBase
    {
        [ProtoMember(1)]
        public int Index { get; set; }

        [ProtoMember(2)]
        public ChipKind Kind { get; set; }
    }
}
