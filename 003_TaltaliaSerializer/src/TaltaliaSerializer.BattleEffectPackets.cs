/*
 * Converts battle effect packets between objects and the protobuf wire format, using
 * protobuf-net's low-level reader and writer inside a TypeModel-derived serializer. Each Write
 * checks the exact runtime type, then emits fields in ascending number order, mostly skipping zero
 * or null values. Nested objects go to the matching Write overload inside a length-delimited
 * sub-item. Each Read loops over field headers until the current message or sub-item ends, creates
 * its target lazily and registers it with NoteObject, assigns known fields and skips unknown ones.
 * Nested reads must be bracketed by StartSubItem and EndSubItem so the reader's position and
 * limits stay balanced.
 */
using System.Collections.Generic;
using static ProtoBuf.ProtoReader;
using static ProtoBuf.ProtoWriter;
using static ProtoBuf.Meta.TypeModel;
using taltalia.@field;
using taltalia.abilities.events;
using taltalia.abilities;
using taltalia.enums;
using taltalia.model;
using taltalia.network.data;
using ProtoBuf;

public sealed partial class TaltaliaSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Decodes a ChestUnitData message, merging into value when one is passed in and otherwise
    /// creating an instance. It never returns null, because an empty message still gets a fresh
    /// object from the final block.
    /// </summary>
    private static taltalia.network.data.ChestUnitData Read(
        taltalia.network.data.ChestUnitData value,
        ProtoBuf.ProtoReader reader
    )
    {
        // Holds the enum decoded from field 1. It is declared outside the loop but used right
        // after being set, so a repeated field 1 simply overwrites Type with the last value read.
        taltalia.enums.ChestUnitEventType eventType = default;
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item, which
        // is the only normal exit from this loop.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            int number;
            switch (fieldNumber)
            {
                case 1:
                    // The instance is created on the first field seen rather than up front, so a
                    // caller-supplied value is reused. NoteObject registers the new object with
                    // the reader before any field is assigned to it.
                    if (value == null)
                    {
                        taltalia.network.data.ChestUnitData created = new taltalia.network.data.ChestUnitData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Field 1 carries the event type as a raw varint. The switch maps wire numbers
                    // to named members instead of casting, so only 0, 1 and 2 are accepted: 0
                    // becomes PickUp, 1 Drop and 2 Used.
                    number = reader.ReadInt32();
                    switch (number)
                    {
                        case 0:
                            eventType = taltalia.enums.ChestUnitEventType.PickUp;
                            break;
                        case 1:
                            eventType = taltalia.enums.ChestUnitEventType.Drop;
                            break;
                        case 2:
                            eventType = taltalia.enums.ChestUnitEventType.Used;
                            break;
                        // Any other wire number, such as 3, goes to ThrowEnumException, so no
                        // unnamed enum value is ever stored in Type.
                        default:
                            reader.ThrowEnumException(typeof(taltalia.enums.ChestUnitEventType), number);
                            break;
                    }
                    value.Type = eventType;
                    // continue returns to the header loop and bypasses the SkipField call below,
                    // which is meant only for fields this switch does not handle.
                    continue;
                case 2:
                    if (value == null)
                    {
                        taltalia.network.data.ChestUnitData created = new taltalia.network.data.ChestUnitData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // Field 2 is a plain int32 varint stored straight into ID, with no range
                    // check.
                    number = reader.ReadInt32();
                    value.ID = number;
                    continue;
                case 3:
                    if (value == null)
                    {
                        taltalia.network.data.ChestUnitData created = new taltalia.network.data.ChestUnitData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }
                    // A negative CarrierID arrives as a ten-byte varint but decodes back to the
                    // same int.
                    number = reader.ReadInt32();
                    value.CarrierID = number;
                    continue;
            }
            // Reached only for field numbers outside 1 to 3. The object is still created, so a
            // message holding only unknown fields yields an instance. SkipField then consumes that
            // field's payload, whatever its wire type, keeping the reader aligned for the next
            // header.
            if (value == null)
            {
                taltalia.network.data.ChestUnitData created = new taltalia.network.data.ChestUnitData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }
        // Covers a completely empty message with a null argument, guaranteeing callers a non-null
        // result.
        if (value == null)
        {
            taltalia.network.data.ChestUnitData created = new taltalia.network.data.ChestUnitData();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Encodes TrapDamageDealtData as repeated field 1, one length-delimited entry per
    /// SharedTrapDamage in list order.
    /// </summary>
    private static void Write(
        taltalia.network.data.TrapDamageDealtData value,
        ProtoBuf.ProtoWriter writer
    )
    {
        // Only the exact declared type is accepted. A derived instance is rejected by
        // ThrowUnexpectedSubtype, because this layout has no field that could record the subtype.
        if (value.GetType() != typeof(taltalia.network.data.TrapDamageDealtData))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(
                typeof(taltalia.network.data.TrapDamageDealtData),
                value.GetType()
            );
        }

        var trapped = value.Trapped;
        // A null list writes nothing, and so does an empty one, so the reader cannot tell the two
        // apart.
        if (trapped != null)
        {
            List<taltalia.model.SharedTrapDamage> items = trapped;
            foreach (taltalia.model.SharedTrapDamage item in items)
            {
                // The tag for field 1 with wire type String is the byte 0x0A. Every element gets
                // its own tag, giving unpacked repeated entries rather than one packed block.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                // StartSubItem reserves the length prefix and EndSubItem fills it in once the
                // nested Write has emitted the element's bytes, so the two calls must always be
                // paired around that Write.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                Write(item, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Decodes TrapDamageDealtData by collecting every occurrence of field 1 into the Trapped list
    /// and skipping all other fields.
    /// </summary>
    private static taltalia.network.data.TrapDamageDealtData Read(
        taltalia.network.data.TrapDamageDealtData value,
        ProtoBuf.ProtoReader reader
    )
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    if (value == null)
                    {
                        taltalia.network.data.TrapDamageDealtData created = new taltalia.network.data.TrapDamageDealtData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    // An existing list is appended to in place. A new list is made only when
                    // Trapped is null.
                    var list = value.Trapped;
                    var original = list;
                    if (list == null)
                        list = new List<SharedTrapDamage>();
                    // Remembers the current field number so the loop below can consume
                    // back-to-back repeats of field 1 without returning to the outer loop.
                    var listField = reader.FieldNumber;
                    do
                    {
                        var target = list;
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each element is decoded into a new object, since the seed passed is
                        // null, bounded by its own sub-item, and then added to the list.
                        var item = Read(default(taltalia.model.SharedTrapDamage), reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        target.Add(item);
                    } while (reader.TryReadFieldHeader(listField));

                    // original ends up non-null only when this method created the list, so the
                    // setter runs just in that case and an existing list keeps its identity.
                    original = original == list ? null : list;
                    if (original != null)
                    {
                        value.Trapped = original;
                    }
                    continue;
            }
            // Unknown field numbers still force creation of the object, so the result is never
            // null even if field 1 never appears.
            if (value == null)
            {
                taltalia.network.data.TrapDamageDealtData created = new taltalia.network.data.TrapDamageDealtData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }
        if (value == null)
        {
            taltalia.network.data.TrapDamageDealtData created = new taltalia.network.data.TrapDamageDealtData();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Encodes TrapCellEffectData as repeated length-delimited field 1 entries, one per
    /// BeardmanFieldCell, with the same per-element sub-item framing as the trap damage writer.
    /// </summary>
    private static void Write(
        taltalia.network.data.TrapCellEffectData value,
        ProtoBuf.ProtoWriter writer
    )
    {
        if (value.GetType() != typeof(taltalia.network.data.TrapCellEffectData))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(
                typeof(taltalia.network.data.TrapCellEffectData),
                value.GetType()
            );
        }

        var trapped = value.Trapped;
        // Null or empty lists produce no bytes at all for this message.
        if (trapped != null)
        {
            List<taltalia.@field.BeardmanFieldCell> cells = trapped;
            foreach (taltalia.@field.BeardmanFieldCell cell in cells)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(cell, writer);
                Write(cell, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Decodes TrapCellEffectData with the same list rules as the trap damage reader: it appends to
    /// an existing Trapped list and assigns only a newly created one.
    /// </summary>
    private static taltalia.network.data.TrapCellEffectData Read(
        taltalia.network.data.TrapCellEffectData value,
        ProtoBuf.ProtoReader reader
    )
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    if (value == null)
                    {
                        taltalia.network.data.TrapCellEffectData created = new taltalia.network.data.TrapCellEffectData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    var list = value.Trapped;
                    var original = list;
                    if (list == null)
                        list = new List<BeardmanFieldCell>();
                    var listField = reader.FieldNumber;
                    do
                    {
                        var target = list;
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each cell is read from a null seed inside its own sub-item, so cells
                        // never merge into one another.
                        var cell = Read(default(taltalia.@field.BeardmanFieldCell), reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        target.Add(cell);
                    } while (reader.TryReadFieldHeader(listField));

                    // Leaves an existing Trapped list in place and assigns only a list created
                    // above.
                    original = original == list ? null : list;
                    if (original != null)
                    {
                        value.Trapped = original;
                    }
                    continue;
            }
            if (value == null)
            {
                taltalia.network.data.TrapCellEffectData created = new taltalia.network.data.TrapCellEffectData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }
        if (value == null)
        {
            taltalia.network.data.TrapCellEffectData created = new taltalia.network.data.TrapCellEffectData();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Encodes CloudInteractionResultData as two int32 varints, each omitted when zero. For
    /// example, UnitID 5 and CloudID 0 encode as the two bytes 08 05.
    /// </summary>
    private static void Write(
        taltalia.network.data.CloudInteractionResultData value,
        ProtoBuf.ProtoWriter writer
    )
    {
        if (value.GetType() != typeof(taltalia.network.data.CloudInteractionResultData))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(
                typeof(taltalia.network.data.CloudInteractionResultData),
                value.GetType()
            );
        }

        var unitId = value.UnitID;
        // Zero counts as the default and is not written. On reading, the property then keeps
        // whatever the object already held.
        if (unitId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(unitId, writer);
        }
        var cloudId = value.CloudID;
        if (cloudId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(cloudId, writer);
        }
    }

    /// <summary>
    /// Decodes CloudInteractionResultData: field 1 sets UnitID and field 2 sets CloudID. A field
    /// absent from the wire leaves its property untouched.
    /// </summary>
    private static taltalia.network.data.CloudInteractionResultData Read(
        taltalia.network.data.CloudInteractionResultData value,
        ProtoBuf.ProtoReader reader
    )
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            int number;
            switch (fieldNumber)
            {
                case 1:
                    if (value == null)
                    {
                        taltalia.network.data.CloudInteractionResultData created = new taltalia.network.data.CloudInteractionResultData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    number = reader.ReadInt32();
                    value.UnitID = number;
                    continue;
                case 2:
                    if (value == null)
                    {
                        taltalia.network.data.CloudInteractionResultData created = new taltalia.network.data.CloudInteractionResultData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    number = reader.ReadInt32();
                    value.CloudID = number;
                    continue;
            }
            // Any field other than 1 or 2 is skipped after the object exists.
            if (value == null)
            {
                taltalia.network.data.CloudInteractionResultData created = new taltalia.network.data.CloudInteractionResultData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }
        if (value == null)
        {
            taltalia.network.data.CloudInteractionResultData created = new taltalia.network.data.CloudInteractionResultData();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Encodes UnitEnteredTunnelData as a single field 1 varint holding UnitID.
    /// </summary>
    private static void Write(
        taltalia.network.data.UnitEnteredTunnelData value,
        ProtoBuf.ProtoWriter writer
    )
    {
        // Like the other writers, it refuses subclasses instead of silently dropping their extra
        // state.
        if (value.GetType() != typeof(taltalia.network.data.UnitEnteredTunnelData))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(
                typeof(taltalia.network.data.UnitEnteredTunnelData),
                value.GetType()
            );
        }

        // Unlike the other writers here, UnitID is written even when zero, so a zero ID still
        // produces the two bytes 08 00 on the wire.
        var unitId = value.UnitID;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(unitId, writer);
    }

    /// <summary>
    /// Decodes UnitEnteredTunnelData. Field 1 sets UnitID; if it appears more than once, the last
    /// value wins.
    /// </summary>
    private static taltalia.network.data.UnitEnteredTunnelData Read(
        taltalia.network.data.UnitEnteredTunnelData value,
        ProtoBuf.ProtoReader reader
    )
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    if (value == null)
                    {
                        taltalia.network.data.UnitEnteredTunnelData created = new taltalia.network.data.UnitEnteredTunnelData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    var unitId = reader.ReadInt32();
                    value.UnitID = unitId;
                    continue;
            }
            if (value == null)
            {
                taltalia.network.data.UnitEnteredTunnelData created = new taltalia.network.data.UnitEnteredTunnelData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }
        if (value == null)
        {
            taltalia.network.data.UnitEnteredTunnelData created = new taltalia.network.data.UnitEnteredTunnelData();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Encodes UnitCustomEventData as four int32 varint fields numbered 1 to 4 in property order,
    /// each skipped when zero.
    /// </summary>
    private static void Write(
        taltalia.network.data.UnitCustomEventData value,
        ProtoBuf.ProtoWriter writer
    )
    {
        if (value.GetType() != typeof(taltalia.network.data.UnitCustomEventData))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(
                typeof(taltalia.network.data.UnitCustomEventData),
                value.GetType()
            );
        }

        var unitId = value.UnitID;
        if (unitId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(unitId, writer);
        }
        var targetId = value.TargetID;
        if (targetId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(targetId, writer);
        }
        var eventId = value.EventID;
        if (eventId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(eventId, writer);
        }
        // Example: UnitID 2, TargetID 0, EventID 9 and Param 0 encode as 08 02 18 09, with fields
        // 2 and 4 absent. 0x18 is field 3 shifted left by three bits with varint wire type 0.
        var param = value.Param;
        if (param != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(param, writer);
        }
    }

    /// <summary>
    /// Decodes UnitCustomEventData, with fields 1 to 4 mapping onto UnitID, TargetID, EventID and
    /// Param in that order.
    /// </summary>
    private static taltalia.network.data.UnitCustomEventData Read(
        taltalia.network.data.UnitCustomEventData value,
        ProtoBuf.ProtoReader reader
    )
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            int number;
            switch (fieldNumber)
            {
                case 1:
                    if (value == null)
                    {
                        taltalia.network.data.UnitCustomEventData created = new taltalia.network.data.UnitCustomEventData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    number = reader.ReadInt32();
                    value.UnitID = number;
                    continue;
                case 2:
                    if (value == null)
                    {
                        taltalia.network.data.UnitCustomEventData created = new taltalia.network.data.UnitCustomEventData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    number = reader.ReadInt32();
                    value.TargetID = number;
                    continue;
                case 3:
                    if (value == null)
                    {
                        taltalia.network.data.UnitCustomEventData created = new taltalia.network.data.UnitCustomEventData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    number = reader.ReadInt32();
                    value.EventID = number;
                    continue;
                case 4:
                    if (value == null)
                    {
                        taltalia.network.data.UnitCustomEventData created = new taltalia.network.data.UnitCustomEventData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    number = reader.ReadInt32();
                    value.Param = number;
                    continue;
            }
            // Fields above 4 are skipped, so later additions to the message do not break this
            // reader.
            if (value == null)
            {
                taltalia.network.data.UnitCustomEventData created = new taltalia.network.data.UnitCustomEventData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }
        if (value == null)
        {
            taltalia.network.data.UnitCustomEventData created = new taltalia.network.data.UnitCustomEventData();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Encodes UnitsRemovedData by writing each id as its own field 1 varint, unpacked. For
    /// example, ids 3 and 7 become 08 03 08 07.
    /// </summary>
    private static void Write(
        taltalia.network.data.UnitsRemovedData value,
        ProtoBuf.ProtoWriter writer
    )
    {
        if (value.GetType() != typeof(taltalia.network.data.UnitsRemovedData))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(
                typeof(taltalia.network.data.UnitsRemovedData),
                value.GetType()
            );
        }

        // A null Units list omits the field, and the reader then leaves any existing list on the
        // target unchanged.
        var units = value.Units;
        if (units != null)
        {
            List<int> ids = units;
            foreach (int id in ids)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(id, writer);
            }
        }
    }

    /// <summary>
    /// Decodes UnitsRemovedData, accepting field 1 either as separate varints or as one packed
    /// length-delimited block.
    /// </summary>
    private static taltalia.network.data.UnitsRemovedData Read(
        taltalia.network.data.UnitsRemovedData value,
        ProtoBuf.ProtoReader reader
    )
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    if (value == null)
                    {
                        taltalia.network.data.UnitsRemovedData created = new taltalia.network.data.UnitsRemovedData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    var list = value.Units;
                    var original = list;
                    if (list == null)
                        list = new List<int>();
                    // Checks the wire type of the header just read. A varint means unpacked
                    // elements, while String means a packed block whose length prefix bounds a run
                    // of varints.
                    if (reader.WireType != ProtoBuf.WireType.String)
                    {
                        // Unpacked path: reads one int per header, continuing while the next
                        // header is still field 1.
                        var listField = reader.FieldNumber;
                        do
                        {
                            list.Add(reader.ReadInt32());
                        } while (reader.TryReadFieldHeader(listField));
                    }
                    else
                    {
                        // Packed path: HasSubValue returns true while bytes remain in the
                        // sub-item. For example, 0A 02 03 07 yields 3 and then 7.
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                        {
                            list.Add(reader.ReadInt32());
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    // Assigns Units only when the list was created here, so elements decoded into
                    // an existing list stay in that same list instance.
                    original = original == list ? null : list;
                    if (original != null)
                    {
                        value.Units = original;
                    }
                    continue;
            }
            if (value == null)
            {
                taltalia.network.data.UnitsRemovedData created = new taltalia.network.data.UnitsRemovedData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }
        if (value == null)
        {
            taltalia.network.data.UnitsRemovedData created = new taltalia.network.data.UnitsRemovedData();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Encodes HeroEffectStopData: HeroID and EffectID as int32 fields 1 and 2 when non-zero, then
    /// Status as length-delimited field 3 written by the matching Write overload.
    /// </summary>
    private static void Write(
        taltalia.network.data.HeroEffectStopData value,
        ProtoBuf.ProtoWriter writer
    )
    {
        if (value.GetType() != typeof(taltalia.network.data.HeroEffectStopData))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(
                typeof(taltalia.network.data.HeroEffectStopData),
                value.GetType()
            );
        }

        var heroId = value.HeroID;
        if (heroId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(heroId, writer);
        }
        var effectId = value.EffectID;
        if (effectId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(effectId, writer);
        }
        // A null Status omits field 3 entirely. There is no explicit marker for an absent status.
        var status = value.Status;
        if (status != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(status, writer);
            Write(status, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }

    /// <summary>
    /// Decodes HeroEffectStopData, setting the two ids directly and merging field 3 into Status.
    /// </summary>
    private static taltalia.network.data.HeroEffectStopData Read(
        taltalia.network.data.HeroEffectStopData value,
        ProtoBuf.ProtoReader reader
    )
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            int number;
            switch (fieldNumber)
            {
                case 1:
                    if (value == null)
                    {
                        taltalia.network.data.HeroEffectStopData created = new taltalia.network.data.HeroEffectStopData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    number = reader.ReadInt32();
                    value.HeroID = number;
                    continue;
                case 2:
                    if (value == null)
                    {
                        taltalia.network.data.HeroEffectStopData created = new taltalia.network.data.HeroEffectStopData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    number = reader.ReadInt32();
                    value.EffectID = number;
                    continue;
                case 3:
                    if (value == null)
                    {
                        taltalia.network.data.HeroEffectStopData created = new taltalia.network.data.HeroEffectStopData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    // Passes the current Status to the nested Read so its fields are merged into
                    // the existing object rather than replaced. A repeated field 3 therefore
                    // merges again into the same instance.
                    var current = value.Status;
                    var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    var status = Read(current, reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    // Assigns only a non-null result, so this step never clears an existing
                    // Status.
                    if (status != null)
                    {
                        value.Status = status;
                    }
                    continue;
            }
            if (value == null)
            {
                taltalia.network.data.HeroEffectStopData created = new taltalia.network.data.HeroEffectStopData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }
        if (value == null)
        {
            taltalia.network.data.HeroEffectStopData created = new taltalia.network.data.HeroEffectStopData();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Encodes HeroUsedAbilityData: HeroID as field 1 when non-zero, then each AbilityEvent as a
    /// separate length-delimited field 2 entry.
    /// </summary>
    private static void Write(
        taltalia.network.data.HeroUsedAbilityData value,
        ProtoBuf.ProtoWriter writer
    )
    {
        if (value.GetType() != typeof(taltalia.network.data.HeroUsedAbilityData))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(
                typeof(taltalia.network.data.HeroUsedAbilityData),
                value.GetType()
            );
        }

        var heroId = value.HeroID;
        if (heroId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(heroId, writer);
        }
        var abilities = value.Abilities;
        if (abilities != null)
        {
            List<taltalia.abilities.events.AbilityEvent> events = abilities;
            foreach (taltalia.abilities.events.AbilityEvent abilityEvent in events)
            {
                // Field 2 with wire type String is tagged 0x12. Elements keep their list order on
                // the wire.
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(abilityEvent, writer);
                Write(abilityEvent, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Decodes HeroUsedAbilityData, setting HeroID from field 1 and appending field 2 entries to
    /// Abilities.
    /// </summary>
    private static taltalia.network.data.HeroUsedAbilityData Read(
        taltalia.network.data.HeroUsedAbilityData value,
        ProtoBuf.ProtoReader reader
    )
    {
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            int number;
            switch (fieldNumber)
            {
                case 1:
                    if (value == null)
                    {
                        taltalia.network.data.HeroUsedAbilityData created = new taltalia.network.data.HeroUsedAbilityData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    number = reader.ReadInt32();
                    value.HeroID = number;
                    continue;
                case 2:
                    if (value == null)
                    {
                        taltalia.network.data.HeroUsedAbilityData created = new taltalia.network.data.HeroUsedAbilityData();
                        ProtoBuf.ProtoReader.NoteObject(created, reader);
                        value = created;
                    }

                    var list = value.Abilities;
                    var original = list;
                    if (list == null)
                        list = new List<AbilityEvent>();
                    // Here number holds the list's field number, not a decoded value. It is the
                    // field that TryReadFieldHeader must match to continue the loop.
                    number = reader.FieldNumber;
                    do
                    {
                        var target = list;
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Each AbilityEvent is decoded from a null seed inside its own sub-item
                        // and appended in wire order.
                        var abilityEvent = Read(default(taltalia.abilities.events.AbilityEvent), reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        target.Add(abilityEvent);
                    } while (reader.TryReadFieldHeader(number));

                    // A newly created list is assigned to Abilities; an existing one was already
                    // filled in place.
                    original = original == list ? null : list;
                    if (original != null)
                    {
                        value.Abilities = original;
                    }
                    continue;
            }
            if (value == null)
            {
                taltalia.network.data.HeroUsedAbilityData created = new taltalia.network.data.HeroUsedAbilityData();
                ProtoBuf.ProtoReader.NoteObject(created, reader);
                value = created;
            }
            reader.SkipField();
        }
        if (value == null)
        {
            taltalia.network.data.HeroUsedAbilityData created = new taltalia.network.data.HeroUsedAbilityData();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Encodes StolenChipEffectData: OwnerID as an int64 varint, Type through a fixed
    /// enum-to-number mapping, then Count and AbilityID as int32 varints, each field omitted at its
    /// default.
    /// </summary>
    private static void Write(
        taltalia.network.data.StolenChipEffectData value,
        ProtoBuf.ProtoWriter writer
    )
    {
        if (value.GetType() != typeof(taltalia.network.data.StolenChipEffectData))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(
                typeof(taltalia.network.data.StolenChipEffectData),
                value.GetType()
            );
        }

        var ownerId = value.OwnerID;
        // OwnerID is a long, so it goes through WriteInt64; zero is not written.
        if (ownerId != 0L)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(ownerId, writer);
        }
        var kind = value.Type;
        // The field is skipped when Type equals the enum's zero value, so whichever member, if
        // any, has underlying value 0 is never written.
        if (kind != default(taltalia.enums.ChipKind))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            // Members map to fixed wire numbers rather than to their underlying values. Blue
            // through Dreaminess take 100 to 107 and Arrow through LightningToUnit take 201 to
            // 213, so Arrow is sent as 201 whatever its C# value is.
            switch (kind)
            {
                case taltalia.enums.ChipKind.None:
                    // None is sent as -1. As an int32 varint this takes ten bytes, because
                    // negative values are sign-extended to 64 bits.
                    ProtoBuf.ProtoWriter.WriteInt32(-1, writer);
                    break;
                case taltalia.enums.ChipKind.Blue:
                    ProtoBuf.ProtoWriter.WriteInt32(100, writer);
                    break;
                case taltalia.enums.ChipKind.Green:
                    ProtoBuf.ProtoWriter.WriteInt32(101, writer);
                    break;
                case taltalia.enums.ChipKind.Purple:
                    ProtoBuf.ProtoWriter.WriteInt32(102, writer);
                    break;
                case taltalia.enums.ChipKind.Red:
                    ProtoBuf.ProtoWriter.WriteInt32(103, writer);
                    break;
                case taltalia.enums.ChipKind.RedSpecial:
                    ProtoBuf.ProtoWriter.WriteInt32(104, writer);
                    break;
                case taltalia.enums.ChipKind.Empty:
                    ProtoBuf.ProtoWriter.WriteInt32(105, writer);
                    break;
                case taltalia.enums.ChipKind.Chest:
                    ProtoBuf.ProtoWriter.WriteInt32(106, writer);
                    break;
                case taltalia.enums.ChipKind.Dreaminess:
                    ProtoBuf.ProtoWriter.WriteInt32(107, writer);
                    break;
                case taltalia.enums.ChipKind.Arrow:
                    ProtoBuf.ProtoWriter.WriteInt32(201, writer);
                    break;
                case taltalia.enums.ChipKind.Bomb:
                    ProtoBuf.ProtoWriter.WriteInt32(202, writer);
                    break;
                case taltalia.enums.ChipKind.Lightning:
                    ProtoBuf.ProtoWriter.WriteInt32(203, writer);
                    break;
                case taltalia.enums.ChipKind.Hammer:
                    ProtoBuf.ProtoWriter.WriteInt32(204, writer);
                    break;
                case taltalia.enums.ChipKind.BlueBonus:
                    ProtoBuf.ProtoWriter.WriteInt32(205, writer);
                    break;
                case taltalia.enums.ChipKind.GreenBonus:
                    ProtoBuf.ProtoWriter.WriteInt32(206, writer);
                    break;
                case taltalia.enums.ChipKind.PurpleBonus:
                    ProtoBuf.ProtoWriter.WriteInt32(207, writer);
                    break;
                case taltalia.enums.ChipKind.RedBonus:
                    ProtoBuf.ProtoWriter.WriteInt32(208, writer);
                    break;
                case taltalia.enums.ChipKind.HelmetBonus:
                    ProtoBuf.ProtoWriter.WriteInt32(209, writer);
                    break;
                case taltalia.enums.ChipKind.PipeBonus:
                    ProtoBuf.ProtoWriter.WriteInt32(210, writer);
                    break;
                case taltalia.enums.ChipKind.BonusDreaminess:
                    ProtoBuf.ProtoWriter.WriteInt32(211, writer);
                    break;
                case taltalia.enums.ChipKind.BonusChest:
                    ProtoBuf.ProtoWriter.WriteInt32(212, writer);
                    break;
                case taltalia.enums.ChipKind.LightningToUnit:
                    ProtoBuf.ProtoWriter.WriteInt32(213, writer);
                    break;
                // A value with no named member, such as a cast integer, goes to ThrowEnumException
                // instead of being written as a raw number.
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, kind);
                    break;
            }
        }
        var count = value.Count;
        // Count is field 3 and is omitted when zero.
        if (count != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(count, writer);
        }
        var abilityId = value.AbilityID;
        // AbilityID is field 4 and likewise is written only when non-zero.
        if (abilityId != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(abilityId, writer);
        }
    }
}
