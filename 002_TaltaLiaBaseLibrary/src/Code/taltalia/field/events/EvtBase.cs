/*
 * Root of the field's turn events; ProtoInclude tags 1 to 7 let protobuf write and read each
 * subclass through an EvtBase reference.
 */
using ProtoBuf;

namespace taltalia.field.events
{
    [ProtoContract]
    [ProtoInclude(1, typeof(EvtExploded))]
    [ProtoInclude(2, typeof(EvtFallTo))]
    [ProtoInclude(3, typeof(EvtNewCell))]
    [ProtoInclude(4, typeof(EvtNewKind))]
    [ProtoInclude(5, typeof(EvtReshuffle))]
    [ProtoInclude(6, typeof(EvtSneaky))]
    [ProtoInclude(7, typeof(EvtUsedCell))]
    public class EvtBase
    {
    }
}
