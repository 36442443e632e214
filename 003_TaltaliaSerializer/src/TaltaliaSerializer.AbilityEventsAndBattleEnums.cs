public sealed partial class TaltaliaSerializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Builds or fills a UnitStatus from the fields of one message, reading headers until the
    /// reader returns 0 at the end of the message. Field 4 is merged into the existing Effect, and
    /// field 5 is checked against the range 0 to 4. Fields with other numbers are skipped. A
    /// non-null status passed in is filled in place, so fields absent from the data keep their
    /// current values.
    /// </summary>
    private static taltalia.abilities.UnitStatus Read(taltalia.abilities.UnitStatus status, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            // The object is created only when the first field arrives, so a caller-supplied
            // instance is reused and a new one is made at most once.
            if (status == null) {
                status = new taltalia.abilities.UnitStatus();
                // The new object is recorded with the reader as soon as it exists and before any
                // of its fields are filled.
                ProtoBuf.ProtoReader.NoteObject(status, reader);
            }
            switch (field) {
            case 1:
                status.ID = reader.ReadInt32();
                break;
            case 2:
                status.HP = reader.ReadDouble();
                break;
            case 3:
                status.MaxHP = reader.ReadDouble();
                break;
            case 4: {
                // The effect is a length-delimited nested message. The sub-item token limits the
                // nested Read to that length, and EndSubItem moves the reader past it. Passing the
                // current Effect lets the nested fields merge into it rather than replace it.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                taltalia.abilities.SharedAbilityEffect effect = Read(status.Effect, reader);
                ProtoBuf.ProtoReader.EndSubItem(token, reader);
                // A null result leaves the existing Effect in place instead of clearing it.
                if (effect != null) {
                    status.Effect = effect;
                }
                break;
            }
            case 5: {
                int state = reader.ReadInt32();
                // Only 0 to 4 are accepted. For example, a value of 5 or -1 goes to
                // ThrowEnumException instead of being cast.
                if (state < 0 || state > 4) {
                    reader.ThrowEnumException(typeof(taltalia.enums.UnitStateType), state);
                }
                status.Status = (taltalia.enums.UnitStateType)state;
                break;
            }
            default:
                // Unknown field numbers are consumed and ignored, so data carrying extra fields
                // still parses.
                reader.SkipField();
                break;
            }
        }
        // An empty message never enters the loop body, so this still returns a new, noted object
        // rather than null.
        if (status == null) {
            status = new taltalia.abilities.UnitStatus();
            ProtoBuf.ProtoReader.NoteObject(status, reader);
        }
        return status;
    }
    /// <summary>
    /// Writes an AbilityEvent as fields 1 to 5, leaving out any integer that is 0 and writing
    /// nothing for a null Targets list. When the data is read back, omitted fields keep whatever
    /// the target object already holds. Both an empty list and a null list produce no field-3
    /// entries.
    /// </summary>
    private static void Write(taltalia.abilities.events.AbilityEvent abilityEvent, ProtoBuf.ProtoWriter writer) {
        // Only the exact base type is accepted. A derived instance is rejected because this writer
        // emits only the base type's fields and would lose the rest.
        if (abilityEvent.GetType() != typeof(taltalia.abilities.events.AbilityEvent)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.abilities.events.AbilityEvent), abilityEvent.GetType());
        }
        int attackerId = abilityEvent.AttackerID;
        // Zero is not written. The Read counterpart then leaves AttackerID at the value it already
        // had, which is 0 on a freshly created event.
        if (attackerId != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(attackerId, writer);
        }
        int abilityId = abilityEvent.AbilityID;
        if (abilityId != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(abilityId, writer);
        }
        System.Collections.Generic.List<taltalia.abilities.UnitStatus> targets = abilityEvent.Targets;
        if (targets != null) {
            foreach (taltalia.abilities.UnitStatus target in targets) {
                // Each target is written as its own field-3 entry with the length-delimited wire
                // type. Repeated entries are not packed, which matches the Read loop that collects
                // consecutive field-3 headers.
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                // The token brackets the nested UnitStatus so that its length prefix covers
                // exactly the bytes the nested Write produces.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(target, writer);
                Write(target, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        int seconds = abilityEvent.Seconds;
        if (seconds != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(seconds, writer);
        }
        int subParam = abilityEvent.SubParam;
        if (subParam != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(subParam, writer);
        }
    }
    /// <summary>
    /// Reads an AbilityEvent, creating it on the first field or filling the one passed in. Field-3
    /// entries are appended to Targets, so an event that already holds targets keeps them and gains
    /// the new ones. Later duplicates of the scalar fields overwrite earlier ones.
    /// </summary>
    private static taltalia.abilities.events.AbilityEvent Read(taltalia.abilities.events.AbilityEvent abilityEvent, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            if (abilityEvent == null) {
                abilityEvent = new taltalia.abilities.events.AbilityEvent();
                ProtoBuf.ProtoReader.NoteObject(abilityEvent, reader);
            }
            switch (field) {
            case 1:
                abilityEvent.AttackerID = reader.ReadInt32();
                break;
            case 2:
                abilityEvent.AbilityID = reader.ReadInt32();
                break;
            case 3: {
                System.Collections.Generic.List<taltalia.abilities.UnitStatus> existing = abilityEvent.Targets;
                // The existing list is reused so that field-3 entries are appended. A list is
                // created only if Targets is null.
                System.Collections.Generic.List<taltalia.abilities.UnitStatus> targets = existing;
                if (targets == null) {
                    targets = new System.Collections.Generic.List<taltalia.abilities.UnitStatus>();
                }
                // The current field number is saved so the loop below can keep consuming entries
                // while the next header carries that same number.
                int fieldNumber = reader.FieldNumber;
                do {
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Each element starts from default, so every target is a fresh instance. That
                    // Read never returns null, so no null element is added.
                    taltalia.abilities.UnitStatus target = Read(default(taltalia.abilities.UnitStatus), reader);
                    ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    targets.Add(target);
                } while (reader.TryReadFieldHeader(fieldNumber));
                // The setter runs only when a new list was created; an existing list was filled in
                // place.
                if (!ReferenceEquals(existing, targets)) {
                    abilityEvent.Targets = targets;
                }
                break;
            }
            case 4:
                abilityEvent.Seconds = reader.ReadInt32();
                break;
            case 5:
                abilityEvent.SubParam = reader.ReadInt32();
                break;
            default:
                reader.SkipField();
                break;
            }
        }
        // With no fields present, an empty event is still returned rather than null.
        if (abilityEvent == null) {
            abilityEvent = new taltalia.abilities.events.AbilityEvent();
            ProtoBuf.ProtoReader.NoteObject(abilityEvent, reader);
        }
        return abilityEvent;
    }
    /// <summary>
    /// Writes the pair as field 1 (key) and field 2 (value). Unlike the AbilityEvent writer, both
    /// fields are emitted even when they are 0.
    /// </summary>
    private static void Write(System.Collections.Generic.KeyValuePair<long, int> pair, ProtoBuf.ProtoWriter writer) {
        long key = pair.Key;
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt64(key, writer);
        int value = pair.Value;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(value, writer);
    }
    /// <summary>
    /// Starts from the incoming pair's key and value, so a field missing from the data keeps that
    /// value. When a field repeats, the last occurrence wins.
    /// </summary>
    private static System.Collections.Generic.KeyValuePair<long, int> Read(System.Collections.Generic.KeyValuePair<long, int> pair, ProtoBuf.ProtoReader reader) {
        long key = pair.Key;
        int value = pair.Value;
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
            case 1:
                key = reader.ReadInt64();
                break;
            case 2:
                value = reader.ReadInt32();
                break;
            default:
                reader.SkipField();
                break;
            }
        }
        // KeyValuePair cannot be changed after construction, so a new pair is built from the
        // locals and returned.
        pair = new System.Collections.Generic.KeyValuePair<long, int>(key, value);
        return pair;
    }
    /// <summary>
    /// Writes the enum as field 1 with a range check of 0 to 2. The header is written before the
    /// check, so an invalid value such as 3 throws after the header has already been emitted.
    /// </summary>
    private static void Write(taltalia.enums.ChestUnitEventType value, ProtoBuf.ProtoWriter writer) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        int number = (int)value;
        if (number >= 0 && number <= 2) {
            ProtoBuf.ProtoWriter.WriteInt32(number, writer);
        } else {
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
        }
    }
    private static taltalia.enums.ChestUnitEventType Read(taltalia.enums.ChestUnitEventType value, ProtoBuf.ProtoReader reader) {
        // There is no header loop here. The caller must have positioned the reader on the value,
        // and the number is read directly.
        int number = reader.ReadInt32();
        if (number >= 0 && number <= 2) {
            return (taltalia.enums.ChestUnitEventType)number;
        }
        reader.ThrowEnumException(typeof(taltalia.enums.ChestUnitEventType), number);
        // This return exists only because the compiler requires every path to return a value; the
        // call above it is meant to throw.
        return default(taltalia.enums.ChestUnitEventType);
    }
    /// <summary>
    /// The valid ChipKind numbers form a sparse set: -1, 100 to 107, and 201 to 213. For example,
    /// 0, 108 and 150 return false. Both Write and Read use this method, so they accept exactly the
    /// same numbers.
    /// </summary>
    private static bool IsChipKind(int number) {
        return number == -1
            || (number >= 100 && number <= 107)
            || (number >= 201 && number <= 213);
    }
    private static void Write(taltalia.enums.ChipKind value, ProtoBuf.ProtoWriter writer) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        int number = (int)value;
        if (IsChipKind(number)) {
            ProtoBuf.ProtoWriter.WriteInt32(number, writer);
        } else {
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
        }
    }
    private static taltalia.enums.ChipKind Read(taltalia.enums.ChipKind value, ProtoBuf.ProtoReader reader) {
        int number = reader.ReadInt32();
        if (IsChipKind(number)) {
            return (taltalia.enums.ChipKind)number;
        }
        reader.ThrowEnumException(typeof(taltalia.enums.ChipKind), number);
        return default(taltalia.enums.ChipKind);
    }
    /// <summary>
    /// The valid range starts at 1, so 0 is rejected. Writing a default(GameEndReason) therefore
    /// throws.
    /// </summary>
    private static void Write(taltalia.enums.GameEndReason value, ProtoBuf.ProtoWriter writer) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        int number = (int)value;
        if (number >= 1 && number <= 8) {
            ProtoBuf.ProtoWriter.WriteInt32(number, writer);
        } else {
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
        }
    }
    /// <summary>
    /// The fallback return value, default(GameEndReason), is 0, which is outside the range this
    /// method accepts.
    /// </summary>
    private static taltalia.enums.GameEndReason Read(taltalia.enums.GameEndReason value, ProtoBuf.ProtoReader reader) {
        int number = reader.ReadInt32();
        if (number >= 1 && number <= 8) {
            return (taltalia.enums.GameEndReason)number;
        }
        reader.ThrowEnumException(typeof(taltalia.enums.GameEndReason), number);
        return default(taltalia.enums.GameEndReason);
    }
    /// <summary>
    /// Accepts 0 to 7. The same bounds are repeated in the matching Read, so both must be changed
    /// together.
    /// </summary>
    private static void Write(taltalia.enums.AdminTrigger value, ProtoBuf.ProtoWriter writer) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        int number = (int)value;
        if (number >= 0 && number <= 7) {
            ProtoBuf.ProtoWriter.WriteInt32(number, writer);
        } else {
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
        }
    }
    private static taltalia.enums.AdminTrigger Read(taltalia.enums.AdminTrigger value, ProtoBuf.ProtoReader reader) {
        int number = reader.ReadInt32();
        if (number >= 0 && number <= 7) {
            return (taltalia.enums.AdminTrigger)number;
        }
        reader.ThrowEnumException(typeof(taltalia.enums.AdminTrigger), number);
        return default(taltalia.enums.AdminTrigger);
    }
    /// <summary>
    /// Accepts 0 to 14. For example, 15 throws after the field header has already been written.
    /// </summary>
    private static void Write(taltalia.enums.TriggerType value, ProtoBuf.ProtoWriter writer) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        int number = (int)value;
        if (number >= 0 && number <= 14) {
            ProtoBuf.ProtoWriter.WriteInt32(number, writer);
        } else {
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
        }
    }
    private static taltalia.enums.TriggerType Read(taltalia.enums.TriggerType value, ProtoBuf.ProtoReader reader) {
        int number = reader.ReadInt32();
        if (number >= 0 && number <= 14) {
            return (taltalia.enums.TriggerType)number;
        }
        reader.ThrowEnumException(typeof(taltalia.enums.TriggerType), number);
        return default(taltalia.enums.TriggerType);
    }
    /// <summary>
    /// Accepts 0 to 2, the same bounds as ChestUnitEventType, but the check is kept separately for
    /// each enum.
    /// </summary>
    private static void Write(taltalia.enums.AttackType value, ProtoBuf.ProtoWriter writer) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        int number = (int)value;
        if (number >= 0 && number <= 2) {
            ProtoBuf.ProtoWriter.WriteInt32(number, writer);
        } else {
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
        }
    }
    private static taltalia.enums.AttackType Read(taltalia.enums.AttackType value, ProtoBuf.ProtoReader reader) {
        int number = reader.ReadInt32();
        if (number >= 0 && number <= 2) {
            return (taltalia.enums.AttackType)number;
        }
        reader.ThrowEnumException(typeof(taltalia.enums.AttackType), number);
        return default(taltalia.enums.AttackType);
    }
    /// <summary>
    /// Accepts 0 to 3. The matching Read below uses the same check, so a value that can be written
    /// can also be read back.
    /// </summary>
    private static void Write(taltalia.enums.UnitAppearType value, ProtoBuf.ProtoWriter writer) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        int number = (int)value;
        if (number >= 0 && number <= 3) {
            ProtoBuf.ProtoWriter.WriteInt32(number, writer);
        } else {
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
        }
    }
    private static taltalia.enums.UnitAppearType Read(taltalia.enums.UnitAppearType value, ProtoBuf.ProtoReader reader) {
        int number = reader.ReadInt32();
        if (number >= 0 && number <= 3) {
            return (taltalia.enums.UnitAppearType)number;
        }
        reader.ThrowEnumException(typeof(taltalia.enums.UnitAppearType), number);
        return default(taltalia.enums.UnitAppearType);
    }
}
