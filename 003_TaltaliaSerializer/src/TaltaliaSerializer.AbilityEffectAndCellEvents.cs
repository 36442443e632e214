/*
 * Converts a few ability and field-event objects to and from the protobuf wire format by hand,
 * with one static Read or Write per type, all private members of the serializer type model. Each
 * Read loops over field headers until the reader reports zero, fills the matching property and
 * skips unknown fields. It creates the target object only when needed, so an existing instance
 * passed in is merged into rather than replaced. Each Write first rejects subclasses, then emits
 * fields in ascending number order and leaves out zero, null or default values. The UnitStatus
 * writer nests a SharedAbilityEffect by calling that type's Write inside a length-prefixed
 * sub-item, and three event types share one fixed table between ChipKind members and integer wire
 * values.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
using taltalia.abilities;
using taltalia.@field.events;

public sealed partial class TaltaliaSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Reads SharedAbilityEffect fields 1 to 4 into instance, which may be null or an object to
    /// merge into. Values already on the object stay unless the stream carries that field. When a
    /// field occurs twice, the later value wins because each case simply assigns.
    /// </summary>
    private static SharedAbilityEffect Read(SharedAbilityEffect instance, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        // ReadFieldHeader returns the next field number, or zero at the end of the message or
        // current sub-item, and zero ends the loop.
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    // The object is created only when the first field arrives, and it is passed to
                    // NoteObject so the reader records it. The same guard repeats in every case
                    // because any field may come first.
                    if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.abilities.SharedAbilityEffect(), source);
                    int read = source.ReadInt32();
                    instance.ID = read;
                    continue;
                case 2:
                    if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.abilities.SharedAbilityEffect(), source);
                    // Field 2 is read as a fixed 64-bit double, matching the Fixed64 wire type the
                    // writer uses; the other three fields are varint Int32 values.
                    double read2 = source.ReadDouble();
                    instance.DamageMul = read2;
                    continue;
                case 3:
                    if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.abilities.SharedAbilityEffect(), source);
                    int read3 = source.ReadInt32();
                    instance.Seconds = read3;
                    continue;
                case 4:
                    if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.abilities.SharedAbilityEffect(), source);
                    int read4 = source.ReadInt32();
                    instance.StackCount = read4;
                    continue;
                default:
                    if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.abilities.SharedAbilityEffect(), source);
                    // Unknown field numbers are skipped rather than rejected, so data carrying
                    // extra fields still loads. The break only leaves the switch, and the loop
                    // goes on to the next header.
                    source.SkipField();
                    break;
            }
        }
        // An empty message still yields a fresh object, so the method never returns null. Reading
        // zero bytes with a null instance gives a SharedAbilityEffect holding whatever its
        // constructor sets.
        if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.abilities.SharedAbilityEffect(), source);
        return instance;
    }
    /// <summary>
    /// Writes the four SharedAbilityEffect fields in number order. The instance must not be null,
    /// since GetType is called on it at once; the UnitStatus writer checks for null before calling
    /// this.
    /// </summary>
    private static void Write(SharedAbilityEffect instance, global::ProtoBuf.ProtoWriter dest)
    {
        // Only the exact type is accepted. A subclass instance throws, because any extra members
        // it has would have no field numbers here.
        if (instance.GetType() != typeof(SharedAbilityEffect)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(SharedAbilityEffect), instance.GetType());
        int num = instance.ID;
        // Zero values are left out. A reader that finds no field 1 keeps the object's existing ID,
        // so an ID of 0 reads back as whatever the created object already holds.
        if (num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        double num2 = instance.DamageMul;
        // The comparison with 0.0 is also false for negative zero, so -0.0 is left out as well,
        // while NaN compares unequal and is written.
        if (num2 != 0.0)
        {
            // Doubles go out as Fixed64, always eight bytes, rather than as varints.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed64, dest);
            global::ProtoBuf.ProtoWriter.WriteDouble(num2, dest);
        }
        int num3 = instance.Seconds;
        if (num3 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
        }
        int num4 = instance.StackCount;
        if (num4 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num4, dest);
        }
    }
    /// <summary>
    /// Writes UnitStatus fields 1 to 5: ID as a varint, HP and MaxHP as fixed doubles, Effect as a
    /// nested message and Status as a mapped enum. As in the writer above, the instance must not be
    /// null.
    /// </summary>
    private static void Write(UnitStatus instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(UnitStatus)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(UnitStatus), instance.GetType());
        int num = instance.ID;
        if (num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        double num2 = instance.HP;
        if (num2 != 0.0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed64, dest);
            global::ProtoBuf.ProtoWriter.WriteDouble(num2, dest);
        }
        double num3 = instance.MaxHP;
        if (num3 != 0.0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed64, dest);
            global::ProtoBuf.ProtoWriter.WriteDouble(num3, dest);
        }
        {
            // A null Effect writes nothing at all for field 4, not an empty sub-item.
            var tmp = instance.Effect;
            if (tmp != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                // StartSubItem opens a length-delimited region and returns a token that EndSubItem
                // needs to close it and fill in the length. The nested Write must run between the
                // two calls so its bytes land inside field 4.
                var token = global::ProtoBuf.ProtoWriter.StartSubItem(tmp, dest);
                Write(tmp, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        var tmpStatus = instance.Status;
        // A Status equal to the enum's default value is skipped like the other zero values. Any
        // other value gets the field 5 header, followed by its mapped number.
        if (tmpStatus != default(global::taltalia.enums.UnitStateType))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            // Each listed member is written as a fixed number from 0 to 4; for example, SLEPT is
            // written as 4. A value outside the listed members, such as an undefined cast number,
            // reaches the default case and throws after the header has already been written.
            switch (tmpStatus)
            {
                case global::taltalia.enums.UnitStateType.NORMAL: global::ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case global::taltalia.enums.UnitStateType.STUNNED: global::ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case global::taltalia.enums.UnitStateType.MICE: global::ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                case global::taltalia.enums.UnitStateType.CHEESE: global::ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                case global::taltalia.enums.UnitStateType.SLEPT: global::ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmpStatus); break;
            }
        }
    }

    /// <summary>
    /// Reads an EvtNewKind event, where field 1 is Index as a varint and field 2 is a ChipKind
    /// carried as a mapped integer. Unknown fields are skipped, and an empty message still returns
    /// a new object.
    /// </summary>
    private static EvtNewKind Read(EvtNewKind instance, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.field.events.EvtNewKind(), source);
                    int read = source.ReadInt32();
                    instance.Index = read;
                    continue;
                case 2:
                    if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.field.events.EvtNewKind(), source);
                    int read2 = source.ReadInt32();
                    // The wire number is translated through a fixed table, so the stored enum is
                    // whatever member the table names; for example, 202 becomes Bomb and -1
                    // becomes None. The same table appears in the EvtSneaky and EvtUsedCell
                    // readers and writers, and the copies must stay identical for values to
                    // round-trip.
                    switch (read2)
                    {
                        case -1: instance.Kind = global::taltalia.enums.ChipKind.None; break;
                        case 100: instance.Kind = global::taltalia.enums.ChipKind.Blue; break;
                        case 101: instance.Kind = global::taltalia.enums.ChipKind.Green; break;
                        case 102: instance.Kind = global::taltalia.enums.ChipKind.Purple; break;
                        case 103: instance.Kind = global::taltalia.enums.ChipKind.Red; break;
                        case 104: instance.Kind = global::taltalia.enums.ChipKind.RedSpecial; break;
                        case 105: instance.Kind = global::taltalia.enums.ChipKind.Empty; break;
                        case 106: instance.Kind = global::taltalia.enums.ChipKind.Chest; break;
                        case 107: instance.Kind = global::taltalia.enums.ChipKind.Dreaminess; break;
                        case 201: instance.Kind = global::taltalia.enums.ChipKind.Arrow; break;
                        case 202: instance.Kind = global::taltalia.enums.ChipKind.Bomb; break;
                        case 203: instance.Kind = global::taltalia.enums.ChipKind.Lightning; break;
                        case 204: instance.Kind = global::taltalia.enums.ChipKind.Hammer; break;
                        case 205: instance.Kind = global::taltalia.enums.ChipKind.BlueBonus; break;
                        case 206: instance.Kind = global::taltalia.enums.ChipKind.GreenBonus; break;
                        case 207: instance.Kind = global::taltalia.enums.ChipKind.PurpleBonus; break;
                        case 208: instance.Kind = global::taltalia.enums.ChipKind.RedBonus; break;
                        case 209: instance.Kind = global::taltalia.enums.ChipKind.HelmetBonus; break;
                        case 210: instance.Kind = global::taltalia.enums.ChipKind.PipeBonus; break;
                        case 211: instance.Kind = global::taltalia.enums.ChipKind.BonusDreaminess; break;
                        case 212: instance.Kind = global::taltalia.enums.ChipKind.BonusChest; break;
                        case 213: instance.Kind = global::taltalia.enums.ChipKind.LightningToUnit; break;
                        // Numbers outside the table, such as 0 or 108, throw through the reader
                        // rather than storing an undefined enum value.
                        default: source.ThrowEnumException(typeof(global::taltalia.enums.ChipKind), read2); break;
                    }
                    continue;

                default:
                    if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.field.events.EvtNewKind(), source);
                    source.SkipField();
                    break;
            }
        }
        if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.field.events.EvtNewKind(), source);
        return instance;
    }
    /// <summary>
    /// Reads an EvtReshuffle event with two varint Int32 fields, Index and To. As in the other
    /// readers, a missing field leaves the property as the new or passed-in object had it.
    /// </summary>
    private static EvtReshuffle Read(EvtReshuffle instance, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.field.events.EvtReshuffle(), source);
                    int read = source.ReadInt32();
                    instance.Index = read;
                    continue;
                case 2:
                    if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.field.events.EvtReshuffle(), source);
                    int read2 = source.ReadInt32();
                    instance.To = read2;
                    continue;
                default:
                    if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.field.events.EvtReshuffle(), source);
                    source.SkipField();
                    break;
            }
        }
        if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.field.events.EvtReshuffle(), source);
        return instance;
    }
    /// <summary>
    /// Writes Index and To as fields 1 and 2 and leaves out either one when it is zero. An event
    /// with both at zero therefore produces an empty message, which reads back as a fresh
    /// EvtReshuffle.
    /// </summary>
    private static void Write(EvtReshuffle instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(EvtReshuffle)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(EvtReshuffle), instance.GetType());
        int num = instance.Index;
        if (num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        int num2 = instance.To;
        if (num2 != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
        }
    }
    /// <summary>
    /// Reads an EvtSneaky event, where field 1 is a repeated list of Int32 indexes and field 2 is a
    /// ChipKind using the same table as EvtNewKind.
    /// </summary>
    private static EvtSneaky Read(EvtSneaky instance, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.field.events.EvtSneaky(), source);
                    // Values are appended to the existing Indexes list rather than replacing it.
                    // Reading into an object whose list already holds [1] from a stream with 4 and
                    // 5 gives [1, 4, 5].
                    var list = instance.Indexes;
                    var oldList = list;
                    if (list == null) list = new System.Collections.Generic.List<int>();
                    // A length-delimited field 1 is the packed form: all values sit in one
                    // sub-item and are read until HasSubValue finds no more varint data.
                    if (source.WireType == global::ProtoBuf.WireType.String)
                    {
                        var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) list.Add(source.ReadInt32());
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    }
                    else
                    {
                        // Otherwise the values are unpacked, with one header per value, and the
                        // first header has already been consumed. TryReadFieldHeader takes further
                        // headers only while they carry this same field number, so a run such as
                        // 1:3, 1:7, 2:... stops before field 2.
                        int tmp = source.FieldNumber;
                        do
                        {
                            list.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(tmp));
                    }

                    // The property is assigned only when a new list was created, which happens
                    // when Indexes was null. An existing list is filled in place.
                    if (oldList != list) instance.Indexes = list;
                    continue;
                case 2:
                    if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.field.events.EvtSneaky(), source);
                    int read2 = source.ReadInt32();
                    switch (read2)
                    {
                        case -1: instance.Kind = global::taltalia.enums.ChipKind.None; break;
                        case 100: instance.Kind = global::taltalia.enums.ChipKind.Blue; break;
                        case 101: instance.Kind = global::taltalia.enums.ChipKind.Green; break;
                        case 102: instance.Kind = global::taltalia.enums.ChipKind.Purple; break;
                        case 103: instance.Kind = global::taltalia.enums.ChipKind.Red; break;
                        case 104: instance.Kind = global::taltalia.enums.ChipKind.RedSpecial; break;
                        case 105: instance.Kind = global::taltalia.enums.ChipKind.Empty; break;
                        case 106: instance.Kind = global::taltalia.enums.ChipKind.Chest; break;
                        case 107: instance.Kind = global::taltalia.enums.ChipKind.Dreaminess; break;
                        case 201: instance.Kind = global::taltalia.enums.ChipKind.Arrow; break;
                        case 202: instance.Kind = global::taltalia.enums.ChipKind.Bomb; break;
                        case 203: instance.Kind = global::taltalia.enums.ChipKind.Lightning; break;
                        case 204: instance.Kind = global::taltalia.enums.ChipKind.Hammer; break;
                        case 205: instance.Kind = global::taltalia.enums.ChipKind.BlueBonus; break;
                        case 206: instance.Kind = global::taltalia.enums.ChipKind.GreenBonus; break;
                        case 207: instance.Kind = global::taltalia.enums.ChipKind.PurpleBonus; break;
                        case 208: instance.Kind = global::taltalia.enums.ChipKind.RedBonus; break;
                        case 209: instance.Kind = global::taltalia.enums.ChipKind.HelmetBonus; break;
                        case 210: instance.Kind = global::taltalia.enums.ChipKind.PipeBonus; break;
                        case 211: instance.Kind = global::taltalia.enums.ChipKind.BonusDreaminess; break;
                        case 212: instance.Kind = global::taltalia.enums.ChipKind.BonusChest; break;
                        case 213: instance.Kind = global::taltalia.enums.ChipKind.LightningToUnit; break;
                        default: source.ThrowEnumException(typeof(global::taltalia.enums.ChipKind), read2); break;
                    }
                    continue;

                default:
                    if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.field.events.EvtSneaky(), source);
                    source.SkipField();
                    break;
            }
        }
        if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.field.events.EvtSneaky(), source);
        return instance;
    }
    /// <summary>
    /// Writes EvtSneaky Indexes as repeated unpacked entries, then Kind as field 2. The reader
    /// above accepts this unpacked form as well as the packed one.
    /// </summary>
    private static void Write(EvtSneaky instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(EvtSneaky)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(EvtSneaky), instance.GetType());
        var tmp = instance.Indexes;
        // A null list and an empty list both write nothing for field 1, so after reading, Indexes
        // is whatever the created object starts with.
        if (tmp != null)
        {
            // The using block disposes the enumerator even if a write throws partway through the
            // list.
            using (var iter = tmp.GetEnumerator())
            {
                while (iter.MoveNext())
                {
                    int num = iter.Current;
                    // Each element gets its own field 1 header, so [3, 7] is written as two
                    // separate field 1 varints in list order.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                    global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
                }
            }
        }
        var tmpKind = instance.Kind;
        // A Kind equal to default(ChipKind) is not written at all, so it never passes through the
        // table below.
        if (tmpKind != default(global::taltalia.enums.ChipKind))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            // This is the readers' member-to-number table in reverse; for example, None is written
            // as -1. Because that value is a negative Int32 varint, it is sign-extended and takes
            // ten bytes on the wire.
            switch (tmpKind)
            {
                case global::taltalia.enums.ChipKind.None: global::ProtoBuf.ProtoWriter.WriteInt32(-1, dest); break;
                case global::taltalia.enums.ChipKind.Blue: global::ProtoBuf.ProtoWriter.WriteInt32(100, dest); break;
                case global::taltalia.enums.ChipKind.Green: global::ProtoBuf.ProtoWriter.WriteInt32(101, dest); break;
                case global::taltalia.enums.ChipKind.Purple: global::ProtoBuf.ProtoWriter.WriteInt32(102, dest); break;
                case global::taltalia.enums.ChipKind.Red: global::ProtoBuf.ProtoWriter.WriteInt32(103, dest); break;
                case global::taltalia.enums.ChipKind.RedSpecial: global::ProtoBuf.ProtoWriter.WriteInt32(104, dest); break;
                case global::taltalia.enums.ChipKind.Empty: global::ProtoBuf.ProtoWriter.WriteInt32(105, dest); break;
                case global::taltalia.enums.ChipKind.Chest: global::ProtoBuf.ProtoWriter.WriteInt32(106, dest); break;
                case global::taltalia.enums.ChipKind.Dreaminess: global::ProtoBuf.ProtoWriter.WriteInt32(107, dest); break;
                case global::taltalia.enums.ChipKind.Arrow: global::ProtoBuf.ProtoWriter.WriteInt32(201, dest); break;
                case global::taltalia.enums.ChipKind.Bomb: global::ProtoBuf.ProtoWriter.WriteInt32(202, dest); break;
                case global::taltalia.enums.ChipKind.Lightning: global::ProtoBuf.ProtoWriter.WriteInt32(203, dest); break;
                case global::taltalia.enums.ChipKind.Hammer: global::ProtoBuf.ProtoWriter.WriteInt32(204, dest); break;
                case global::taltalia.enums.ChipKind.BlueBonus: global::ProtoBuf.ProtoWriter.WriteInt32(205, dest); break;
                case global::taltalia.enums.ChipKind.GreenBonus: global::ProtoBuf.ProtoWriter.WriteInt32(206, dest); break;
                case global::taltalia.enums.ChipKind.PurpleBonus: global::ProtoBuf.ProtoWriter.WriteInt32(207, dest); break;
                case global::taltalia.enums.ChipKind.RedBonus: global::ProtoBuf.ProtoWriter.WriteInt32(208, dest); break;
                case global::taltalia.enums.ChipKind.HelmetBonus: global::ProtoBuf.ProtoWriter.WriteInt32(209, dest); break;
                case global::taltalia.enums.ChipKind.PipeBonus: global::ProtoBuf.ProtoWriter.WriteInt32(210, dest); break;
                case global::taltalia.enums.ChipKind.BonusDreaminess: global::ProtoBuf.ProtoWriter.WriteInt32(211, dest); break;
                case global::taltalia.enums.ChipKind.BonusChest: global::ProtoBuf.ProtoWriter.WriteInt32(212, dest); break;
                case global::taltalia.enums.ChipKind.LightningToUnit: global::ProtoBuf.ProtoWriter.WriteInt32(213, dest); break;
                // Members not in the table throw here, after the field 2 header has already gone
                // to the writer.
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmpKind); break;
            }
        }
    }
    /// <summary>
    /// Reads an EvtUsedCell event with the same layout as EvtNewKind: Index at field 1 and a
    /// table-mapped ChipKind at field 2.
    /// </summary>
    private static EvtUsedCell Read(EvtUsedCell instance, global::ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.field.events.EvtUsedCell(), source);
                    int read = source.ReadInt32();
                    instance.Index = read;
                    continue;
                case 2:
                    if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.field.events.EvtUsedCell(), source);
                    int read2 = source.ReadInt32();
                    // The switch translates wire numbers with the shared table. An unknown number
                    // throws, so a stream holding a ChipKind number the table lacks cannot be read
                    // into this event.
                    switch (read2)
                    {
                        case -1: instance.Kind = global::taltalia.enums.ChipKind.None; break;
                        case 100: instance.Kind = global::taltalia.enums.ChipKind.Blue; break;
                        case 101: instance.Kind = global::taltalia.enums.ChipKind.Green; break;
                        case 102: instance.Kind = global::taltalia.enums.ChipKind.Purple; break;
                        case 103: instance.Kind = global::taltalia.enums.ChipKind.Red; break;
                        case 104: instance.Kind = global::taltalia.enums.ChipKind.RedSpecial; break;
                        case 105: instance.Kind = global::taltalia.enums.ChipKind.Empty; break;
                        case 106: instance.Kind = global::taltalia.enums.ChipKind.Chest; break;
                        case 107: instance.Kind = global::taltalia.enums.ChipKind.Dreaminess; break;
                        case 201: instance.Kind = global::taltalia.enums.ChipKind.Arrow; break;
                        case 202: instance.Kind = global::taltalia.enums.ChipKind.Bomb; break;
                        case 203: instance.Kind = global::taltalia.enums.ChipKind.Lightning; break;
                        case 204: instance.Kind = global::taltalia.enums.ChipKind.Hammer; break;
                        case 205: instance.Kind = global::taltalia.enums.ChipKind.BlueBonus; break;
                        case 206: instance.Kind = global::taltalia.enums.ChipKind.GreenBonus; break;
                        case 207: instance.Kind = global::taltalia.enums.ChipKind.PurpleBonus; break;
                        case 208: instance.Kind = global::taltalia.enums.ChipKind.RedBonus; break;
                        case 209: instance.Kind = global::taltalia.enums.ChipKind.HelmetBonus; break;
                        case 210: instance.Kind = global::taltalia.enums.ChipKind.PipeBonus; break;
                        case 211: instance.Kind = global::taltalia.enums.ChipKind.BonusDreaminess; break;
                        case 212: instance.Kind = global::taltalia.enums.ChipKind.BonusChest; break;
                        case 213: instance.Kind = global::taltalia.enums.ChipKind.LightningToUnit; break;
                        default: source.ThrowEnumException(typeof(global::taltalia.enums.ChipKind), read2); break;
                    }
                    continue;

                default:
                    if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.field.events.EvtUsedCell(), source);
                    source.SkipField();
                    break;
            }
        }
        if (instance == null) global::ProtoBuf.ProtoReader.NoteObject(instance = new taltalia.field.events.EvtUsedCell(), source);
        return instance;
    }
    /// <summary>
    /// Writes EvtUsedCell Index, left out when zero, then Kind through the shared table, left out
    /// when it equals default(ChipKind).
    /// </summary>
    private static void Write(EvtUsedCell instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(EvtUsedCell)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(EvtUsedCell), instance.GetType());
        int num = instance.Index;
        if (num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        var tmpKind = instance.Kind;
        // A skipped default Kind leaves field 2 absent, and the EvtUsedCell reader then keeps
        // whatever Kind the created object holds.
        if (tmpKind != default(global::taltalia.enums.ChipKind))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            switch (tmpKind)
            {
                case global::taltalia.enums.ChipKind.None: global::ProtoBuf.ProtoWriter.WriteInt32(-1, dest); break;
                case global::taltalia.enums.ChipKind.Blue: global::ProtoBuf.ProtoWriter.WriteInt32(100, dest); break;
                case global::taltalia.enums.ChipKind.Green: global::ProtoBuf.ProtoWriter.WriteInt32(101, dest); break;
                case global::taltalia.enums.ChipKind.Purple: global::ProtoBuf.ProtoWriter.WriteInt32(102, dest); break;
                case global::taltalia.enums.ChipKind.Red: global::ProtoBuf.ProtoWriter.WriteInt32(103, dest); break;
                case global::taltalia.enums.ChipKind.RedSpecial: global::ProtoBuf.ProtoWriter.WriteInt32(104, dest); break;
                case global::taltalia.enums.ChipKind.Empty: global::ProtoBuf.ProtoWriter.WriteInt32(105, dest); break;
                case global::taltalia.enums.ChipKind.Chest: global::ProtoBuf.ProtoWriter.WriteInt32(106, dest); break;
                case global::taltalia.enums.ChipKind.Dreaminess: global::ProtoBuf.ProtoWriter.WriteInt32(107, dest); break;
                case global::taltalia.enums.ChipKind.Arrow: global::ProtoBuf.ProtoWriter.WriteInt32(201, dest); break;
                case global::taltalia.enums.ChipKind.Bomb: global::ProtoBuf.ProtoWriter.WriteInt32(202, dest); break;
                case global::taltalia.enums.ChipKind.Lightning: global::ProtoBuf.ProtoWriter.WriteInt32(203, dest); break;
                case global::taltalia.enums.ChipKind.Hammer: global::ProtoBuf.ProtoWriter.WriteInt32(204, dest); break;
                case global::taltalia.enums.ChipKind.BlueBonus: global::ProtoBuf.ProtoWriter.WriteInt32(205, dest); break;
                case global::taltalia.enums.ChipKind.GreenBonus: global::ProtoBuf.ProtoWriter.WriteInt32(206, dest); break;
                case global::taltalia.enums.ChipKind.PurpleBonus: global::ProtoBuf.ProtoWriter.WriteInt32(207, dest); break;
                case global::taltalia.enums.ChipKind.RedBonus: global::ProtoBuf.ProtoWriter.WriteInt32(208, dest); break;
                case global::taltalia.enums.ChipKind.HelmetBonus: global::ProtoBuf.ProtoWriter.WriteInt32(209, dest); break;
                case global::taltalia.enums.ChipKind.PipeBonus: global::ProtoBuf.ProtoWriter.WriteInt32(210, dest); break;
                case global::taltalia.enums.ChipKind.BonusDreaminess: global::ProtoBuf.ProtoWriter.WriteInt32(211, dest); break;
                case global::taltalia.enums.ChipKind.BonusChest: global::ProtoBuf.ProtoWriter.WriteInt32(212, dest); break;
                case global::taltalia.enums.ChipKind.LightningToUnit: global::ProtoBuf.ProtoWriter.WriteInt32(213, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmpKind); break;
            }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
