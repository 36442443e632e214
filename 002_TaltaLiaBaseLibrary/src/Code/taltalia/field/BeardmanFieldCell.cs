/*
 * Protobuf contract for one field cell: tags 1 to 6 carry index, position, chip kind, bonus level
 * and trap, and these numbers must stay stable, since protobuf matches fields by tag rather than
 * by name.
 */
using ProtoBuf;
using taltalia.enums;
using taltalia.model;

namespace taltalia.field
{
    [ProtoContract]
    public class BeardmanFieldCell
    {
        [ProtoMember(1)]
        public int Index { get; set; }

        [ProtoMember(2)]
        public int X { get; set; }

        [ProtoMember(3)]
        public int Y { get; set; }

        [ProtoMember(4)]
        public ChipKind Kind { get; set; }

        [ProtoMember(5)]
        public int BonusLevel { get; set; }

        [ProtoMember(6)]
        public SharedTrapData Trap { get; set; }

        /// <summary>
        /// Во что превратится бонусная фишка после взрыва (не передается по сети)
        /// </summary>
        public ChipKind KindNext { get; set; } = ChipKind.None;
    }
}
