/*
 * Event for a chip falling from cell Index to cell To.
 */
using ProtoBuf;

namespace taltalia.field.events
{
    [ProtoContract]
    public class EvtFallTo : EvtBase
    {
        [ProtoMember(1)]
        public int Index { get; set; }

        [ProtoMember(2)]
        public int To { get; set; }
    }
}
