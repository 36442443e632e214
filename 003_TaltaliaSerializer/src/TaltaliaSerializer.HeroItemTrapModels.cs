/*
 * Converts a set of game model types to and from the protobuf wire format using protobuf-net's
 * low-level ProtoReader and ProtoWriter, as one part of a TypeModel subclass. Each model type has
 * a static Write that first checks the instance's exact type. It then emits the scalar fields
 * under fixed field numbers, skipping most of them at zero, and frames every nested object between
 * StartSubItem and EndSubItem around a recursive Write call. Each Read loops over field headers
 * until the current message ends, creating and registering the target instance on first need,
 * dispatching on field number and skipping unknown fields. Overloads are chosen by static
 * parameter type, so nested Read calls pass a typed null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

public sealed partial class TaltaliaSerializer : global::ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Fills a SharedChickenHouse from the reader: field 1 is a DateTime and field 2 is a repeated
    /// nested SharedChick. The value argument is either an existing instance to merge into or null.
    /// The method never returns null, because every field path and the check after the loop create
    /// an instance when none exists.
    /// </summary>
    private static global::taltalia.model.SharedChickenHouse Read(global::taltalia.model.SharedChickenHouse value, global::ProtoBuf.ProtoReader reader) {
        int field;
        // ReadFieldHeader returns a positive field number for each header and zero when the
        // current message or sub-item has no more data, which ends the loop. Every case ends with
        // continue, so the switch only routes each header to its handler.
        while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
            case 1:
                // The instance is created lazily and passed to NoteObject before any property is
                // set, so the reader has it on record while nested data for it is still being
                // decoded.
                if (value == null) {
                    global::taltalia.model.SharedChickenHouse created = new global::taltalia.model.SharedChickenHouse();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // The payload is decoded by BclHelpers.ReadDateTime rather than by a plain scalar
                // read, so it arrives as a DateTime and is assigned directly to TimeEnd.
                System.DateTime timeEnd = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                value.TimeEnd = timeEnd;
                continue;
            case 2:
                if (value == null) {
                    global::taltalia.model.SharedChickenHouse created = new global::taltalia.model.SharedChickenHouse();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // The original reference is kept in assigned so the code can later tell whether
                // the setter must be called. An existing list is appended to in place, and a
                // missing one is replaced by a fresh list.
                System.Collections.Generic.List<global::taltalia.model.SharedChick> chickens = value.Chickens;
                System.Collections.Generic.List<global::taltalia.model.SharedChick> assigned = chickens;
                if (chickens == null) {
                    chickens = new System.Collections.Generic.List<global::taltalia.model.SharedChick>();
                }
                // FieldNumber is the number of the header just consumed, which is 2 here. It is
                // captured so the loop below keeps reading only while the next header repeats that
                // same number. Any other header is left for the outer loop.
                int fieldNumber = reader.FieldNumber;
                // Each element is a length-delimited sub-message. StartSubItem narrows the reader
                // to that element, Read with a typed null builds a new SharedChick from it, and
                // EndSubItem with the same token returns to the outer message. The calls must stay
                // paired, and the token must be passed back unchanged.
                do {
                    System.Collections.Generic.List<global::taltalia.model.SharedChick> target = chickens;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::taltalia.model.SharedChick chick = Read((global::taltalia.model.SharedChick)null, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    // Elements are appended in wire order. If entries of field 2 are interleaved
                    // with other fields, this case runs again and keeps appending to the same
                    // list, because by then the property already holds it.
                    target.Add(chick);
                }
                while (reader.TryReadFieldHeader(fieldNumber));
                // Worked example: if Chickens was null and three entries arrive, assigned is null
                // and chickens is the new three-element list, so the two differ and the list is
                // assigned. If Chickens already held two chicks, both references point to the same
                // list, so assigned becomes null, the setter is not called, and the property now
                // holds five.
                assigned = ((object)assigned == (object)chickens ? null : chickens);
                if (assigned != null) {
                    value.Chickens = assigned;
                }
                continue;
            // Unknown field numbers are skipped rather than rejected, so data carrying extra
            // fields still reads. The instance is still created, because any field means a message
            // was present.
            default:
                if (value == null) {
                    global::taltalia.model.SharedChickenHouse created = new global::taltalia.model.SharedChickenHouse();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                reader.SkipField();
                continue;
        }
        // Reached when the message had no fields at all, for example an empty sub-item. The caller
        // still receives a default-constructed instance rather than null.
        if (value == null) {
            global::taltalia.model.SharedChickenHouse created = new global::taltalia.model.SharedChickenHouse();
            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes a SharedGift as field 1 (ID, int32) and field 2 (FriendID, int64), both as varints. A
    /// zero field is omitted entirely, so on reading, the matching property is left untouched
    /// rather than set to zero.
    /// </summary>
    private static void Write(global::taltalia.model.SharedGift value, global::ProtoBuf.ProtoWriter writer) {
        // The check compares exact runtime types, so an instance of any subclass is refused
        // through ThrowUnexpectedSubtype instead of being written as its base type. The value must
        // be non-null, since GetType is called on it.
        if ((object)((object)value).GetType() != (object)typeof(global::taltalia.model.SharedGift)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.model.SharedGift), ((object)value).GetType());
        }
        int id = value.ID;
        if (id != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(id, writer);
        }
        // FriendID is a long written with WriteInt64. The 0L comparison makes zero the only value
        // left out.
        long friendId = value.FriendID;
        if (friendId != 0L) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt64(friendId, writer);
        }
    }

    /// <summary>
    /// Mirrors the SharedGift writer: field 1 goes to ID and field 2 to FriendID, each read at the
    /// width it was written with. If a field number appears twice, the later value overwrites the
    /// earlier one.
    /// </summary>
    private static global::taltalia.model.SharedGift Read(global::taltalia.model.SharedGift value, global::ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
            case 1:
                if (value == null) {
                    global::taltalia.model.SharedGift created = new global::taltalia.model.SharedGift();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                int id = reader.ReadInt32();
                value.ID = id;
                continue;
            case 2:
                if (value == null) {
                    global::taltalia.model.SharedGift created = new global::taltalia.model.SharedGift();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                long friendId = reader.ReadInt64();
                value.FriendID = friendId;
                continue;
            default:
                if (value == null) {
                    global::taltalia.model.SharedGift created = new global::taltalia.model.SharedGift();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Fields unknown to SharedGift are consumed without effect, so the reader stays
                // aligned on the next header.
                reader.SkipField();
                continue;
        }
        if (value == null) {
            global::taltalia.model.SharedGift created = new global::taltalia.model.SharedGift();
            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes a SharedHero in this order: ID and UpgradeLevel as fields 1 and 2, the WearedItems
    /// and AbilityUps lists as repeated nested messages under fields 3 and 4, and Power as field 5.
    /// The wire order follows this code, while the reader accepts the fields in any order.
    /// </summary>
    private static void Write(global::taltalia.model.SharedHero value, global::ProtoBuf.ProtoWriter writer) {
        if ((object)((object)value).GetType() != (object)typeof(global::taltalia.model.SharedHero)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.model.SharedHero), ((object)value).GetType());
        }
        // Unlike most scalars in this file, ID and UpgradeLevel are written even when zero, so
        // every serialized hero carries fields 1 and 2. Under standard varint encoding, a negative
        // int32 is sign-extended to ten bytes.
        int id = value.ID;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(id, writer);
        int upgradeLevel = value.UpgradeLevel;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(upgradeLevel, writer);
        
        // A null list writes nothing, and so does an empty one. The reader then never enters case
        // 3, so both leave WearedItems as the target instance already had it.
        System.Collections.Generic.List<global::taltalia.model.SharedItem> wearedItems = value.WearedItems;
        if (wearedItems != null) {
            // Each element gets its own header with WireType.String, the length-delimited type, so
            // the list is encoded as repeated entries with no count. For example, two items
            // produce two separate field-3 records.
            using (System.Collections.Generic.List<global::taltalia.model.SharedItem>.Enumerator itemEnumerator = wearedItems.GetEnumerator()) {
                while (itemEnumerator.MoveNext()) {
                    global::taltalia.model.SharedItem item = itemEnumerator.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                    // StartSubItem opens the length-delimited frame for the element, the nested
                    // Write fills its body, and EndSubItem with the returned token closes it.
                    // Every element goes through Write's exact-type check, so each must be a
                    // non-null SharedItem.
                    global::ProtoBuf.SubItemToken itemToken = global::ProtoBuf.ProtoWriter.StartSubItem((object)item, writer);
                    Write(item, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(itemToken, writer);
                }
            }
        }
        // Ability upgrades follow the same per-element framing under field 4, each one written as
        // its own sub-message after all the items.
        System.Collections.Generic.List<global::taltalia.model.SharedAbilityUpgrade> abilityUps = value.AbilityUps;
        if (abilityUps != null) {
            using (System.Collections.Generic.List<global::taltalia.model.SharedAbilityUpgrade>.Enumerator abilityEnumerator = abilityUps.GetEnumerator()) {
                while (abilityEnumerator.MoveNext()) {
                    global::taltalia.model.SharedAbilityUpgrade ability = abilityEnumerator.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken abilityToken = global::ProtoBuf.ProtoWriter.StartSubItem((object)ability, writer);
                    Write(ability, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(abilityToken, writer);
                }
            }
        }
        // Power is the only conditional scalar in this writer, so a Power of 0 adds no bytes.
        long power = value.Power;
        if (power != 0L) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt64(power, writer);
        }
    }

    /// <summary>
    /// Reads a SharedHero, the reverse of the writer above. Fields 1, 2 and 5 set scalars, while
    /// fields 3 and 4 collect nested SharedItem and SharedAbilityUpgrade messages into their lists.
    /// The case for each field number fixes which overload decodes the sub-message.
    /// </summary>
    private static global::taltalia.model.SharedHero Read(global::taltalia.model.SharedHero value, global::ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
            case 1:
                if (value == null) {
                    global::taltalia.model.SharedHero created = new global::taltalia.model.SharedHero();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                int id = reader.ReadInt32();
                value.ID = id;
                continue;
            case 2:
                if (value == null) {
                    global::taltalia.model.SharedHero created = new global::taltalia.model.SharedHero();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                int upgradeLevel = reader.ReadInt32();
                value.UpgradeLevel = upgradeLevel;
                continue;
            case 3:
                if (value == null) {
                    global::taltalia.model.SharedHero created = new global::taltalia.model.SharedHero();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Uses the same merge rule as the chicken list: an existing WearedItems list is
                // appended to in place, while a missing one is built here and assigned once after
                // the entries are read.
                System.Collections.Generic.List<global::taltalia.model.SharedItem> wearedItems = value.WearedItems;
                System.Collections.Generic.List<global::taltalia.model.SharedItem> assignedItems = wearedItems;
                if (wearedItems == null) {
                    wearedItems = new System.Collections.Generic.List<global::taltalia.model.SharedItem>();
                }
                // Captures 3 so that TryReadFieldHeader consumes the next header only when it is
                // another item. Any other field number stays unread for the outer loop.
                int itemsField = reader.FieldNumber;
                do {
                    System.Collections.Generic.List<global::taltalia.model.SharedItem> target = wearedItems;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::taltalia.model.SharedItem item = Read((global::taltalia.model.SharedItem)null, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    target.Add(item);
                }
                while (reader.TryReadFieldHeader(itemsField));
                // The setter runs only when a new list was created here. For example, a null
                // property plus two items on the wire ends with a two-item list assigned.
                assignedItems = ((object)assignedItems == (object)wearedItems ? null : wearedItems);
                if (assignedItems != null) {
                    value.WearedItems = assignedItems;
                }
                continue;
            case 4:
                if (value == null) {
                    global::taltalia.model.SharedHero created = new global::taltalia.model.SharedHero();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Ability upgrades repeat the pattern under field 4, with their own local names so
                // the two list cases stay separate.
                System.Collections.Generic.List<global::taltalia.model.SharedAbilityUpgrade> abilityUps = value.AbilityUps;
                System.Collections.Generic.List<global::taltalia.model.SharedAbilityUpgrade> assignedAbilities = abilityUps;
                if (abilityUps == null) {
                    abilityUps = new System.Collections.Generic.List<global::taltalia.model.SharedAbilityUpgrade>();
                }
                int abilitiesField = reader.FieldNumber;
                do {
                    System.Collections.Generic.List<global::taltalia.model.SharedAbilityUpgrade> target = abilityUps;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::taltalia.model.SharedAbilityUpgrade ability = Read((global::taltalia.model.SharedAbilityUpgrade)null, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    target.Add(ability);
                }
                while (reader.TryReadFieldHeader(abilitiesField));
                // If AbilityUps already held one entry and three arrive, the same list now holds
                // four and the setter is skipped.
                assignedAbilities = ((object)assignedAbilities == (object)abilityUps ? null : abilityUps);
                if (assignedAbilities != null) {
                    value.AbilityUps = assignedAbilities;
                }
                continue;
            case 5:
                if (value == null) {
                    global::taltalia.model.SharedHero created = new global::taltalia.model.SharedHero();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Power is read as a 64-bit varint, matching WriteInt64 on the writing side.
                long power = reader.ReadInt64();
                value.Power = power;
                continue;
            default:
                if (value == null) {
                    global::taltalia.model.SharedHero created = new global::taltalia.model.SharedHero();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                // Unknown hero fields are skipped, so a hero message with extra fields still
                // yields the known ones.
                reader.SkipField();
                continue;
        }
        if (value == null) {
            global::taltalia.model.SharedHero created = new global::taltalia.model.SharedHero();
            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes a SharedItem as ID (field 1) and UpgradeLevel (field 2), each omitted when zero,
    /// followed by its StatParameters list as repeated SharedItemSecondParam sub-messages under
    /// field 3. Items reach this method through the SharedHero writer, one sub-item deeper.
    /// </summary>
    private static void Write(global::taltalia.model.SharedItem value, global::ProtoBuf.ProtoWriter writer) {
        if ((object)((object)value).GetType() != (object)typeof(global::taltalia.model.SharedItem)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.model.SharedItem), ((object)value).GetType());
        }
        int id = value.ID;
        if (id != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(id, writer);
        }
        int upgradeLevel = value.UpgradeLevel;
        if (upgradeLevel != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(upgradeLevel, writer);
        }
        
        // A null or empty StatParameters list adds no bytes. An item with ID 0, level 0 and no
        // parameters therefore has an empty body, and the reader still returns a new instance for
        // it through its final null check.
        System.Collections.Generic.List<global::taltalia.model.SharedItemSecondParam> statParameters = value.StatParameters;
        if (statParameters != null) {
            using (System.Collections.Generic.List<global::taltalia.model.SharedItemSecondParam>.Enumerator paramEnumerator = statParameters.GetEnumerator()) {
                while (paramEnumerator.MoveNext()) {
                    global::taltalia.model.SharedItemSecondParam parameter = paramEnumerator.Current;
                    // Each parameter is framed as its own length-delimited entry, so the order of
                    // the list is kept on the wire.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object)parameter, writer);
                    Write(parameter, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
    }

    /// <summary>
    /// Reads a SharedItem: cases 1 and 2 set the scalars, and case 3 collects SharedItemSecondParam
    /// entries using the same append-or-create list handling as for heroes.
    /// </summary>
    private static global::taltalia.model.SharedItem Read(global::taltalia.model.SharedItem value, global::ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
            case 1:
                if (value == null) {
                    global::taltalia.model.SharedItem created = new global::taltalia.model.SharedItem();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                int id = reader.ReadInt32();
                value.ID = id;
                continue;
            case 2:
                if (value == null) {
                    global::taltalia.model.SharedItem created = new global::taltalia.model.SharedItem();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                int upgradeLevel = reader.ReadInt32();
                value.UpgradeLevel = upgradeLevel;
                continue;
            case 3:
                if (value == null) {
                    global::taltalia.model.SharedItem created = new global::taltalia.model.SharedItem();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                System.Collections.Generic.List<global::taltalia.model.SharedItemSecondParam> statParameters = value.StatParameters;
                System.Collections.Generic.List<global::taltalia.model.SharedItemSecondParam> assigned = statParameters;
                if (statParameters == null) {
                    statParameters = new System.Collections.Generic.List<global::taltalia.model.SharedItemSecondParam>();
                }
                int fieldNumber = reader.FieldNumber;
                do {
                    System.Collections.Generic.List<global::taltalia.model.SharedItemSecondParam> target = statParameters;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::taltalia.model.SharedItemSecondParam parameter = Read((global::taltalia.model.SharedItemSecondParam)null, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    target.Add(parameter);
                }
                while (reader.TryReadFieldHeader(fieldNumber));
                // An existing StatParameters list is grown in place and left as it is; only a list
                // created above is stored through the setter.
                assigned = ((object)assigned == (object)statParameters ? null : statParameters);
                if (assigned != null) {
                    value.StatParameters = assigned;
                }
                continue;
            default:
                if (value == null) {
                    global::taltalia.model.SharedItem created = new global::taltalia.model.SharedItem();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                reader.SkipField();
                continue;
        }
        if (value == null) {
            global::taltalia.model.SharedItem created = new global::taltalia.model.SharedItem();
            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes a SharedRewardItem as two varint int32 fields, ID and Count, skipping either one when
    /// it is zero. An item with ID 7 and Count 0 therefore writes only field 1.
    /// </summary>
    private static void Write(global::taltalia.model.SharedRewardItem value, global::ProtoBuf.ProtoWriter writer) {
        if ((object)((object)value).GetType() != (object)typeof(global::taltalia.model.SharedRewardItem)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.model.SharedRewardItem), ((object)value).GetType());
        }
        int id = value.ID;
        if (id != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(id, writer);
        }
        int count = value.Count;
        if (count != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(count, writer);
        }
    }

    /// <summary>
    /// Reads SharedRewardItem fields back into ID and Count. A field absent from the data leaves
    /// that property as the instance already had it.
    /// </summary>
    private static global::taltalia.model.SharedRewardItem Read(global::taltalia.model.SharedRewardItem value, global::ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
            case 1:
                if (value == null) {
                    global::taltalia.model.SharedRewardItem created = new global::taltalia.model.SharedRewardItem();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                int id = reader.ReadInt32();
                value.ID = id;
                continue;
            case 2:
                if (value == null) {
                    global::taltalia.model.SharedRewardItem created = new global::taltalia.model.SharedRewardItem();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                int count = reader.ReadInt32();
                value.Count = count;
                continue;
            default:
                if (value == null) {
                    global::taltalia.model.SharedRewardItem created = new global::taltalia.model.SharedRewardItem();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                reader.SkipField();
                continue;
        }
        if (value == null) {
            global::taltalia.model.SharedRewardItem created = new global::taltalia.model.SharedRewardItem();
            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes a SharedClientUnit as four optional varint fields: ID, UpgradeLevel and Count as
    /// int32, and Power as int64. Each is skipped at zero, so the same field numbers serve both
    /// sparse and full records.
    /// </summary>
    private static void Write(global::taltalia.model.SharedClientUnit value, global::ProtoBuf.ProtoWriter writer) {
        if ((object)((object)value).GetType() != (object)typeof(global::taltalia.model.SharedClientUnit)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.model.SharedClientUnit), ((object)value).GetType());
        }
        int id = value.ID;
        if (id != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(id, writer);
        }
        int upgradeLevel = value.UpgradeLevel;
        if (upgradeLevel != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(upgradeLevel, writer);
        }
        int count = value.Count;
        if (count != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(count, writer);
        }
        // Power uses WriteInt64 here as it does for heroes, and the matching Read below uses
        // ReadInt64.
        long power = value.Power;
        if (power != 0L) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt64(power, writer);
        }
    }

    /// <summary>
    /// Reads a SharedClientUnit. The field numbers and widths must stay in step with the writer
    /// above, because a renumbered field would land in a different property or fall into SkipField.
    /// </summary>
    private static global::taltalia.model.SharedClientUnit Read(global::taltalia.model.SharedClientUnit value, global::ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
            case 1:
                if (value == null) {
                    global::taltalia.model.SharedClientUnit created = new global::taltalia.model.SharedClientUnit();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                int id = reader.ReadInt32();
                value.ID = id;
                continue;
            case 2:
                if (value == null) {
                    global::taltalia.model.SharedClientUnit created = new global::taltalia.model.SharedClientUnit();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                int upgradeLevel = reader.ReadInt32();
                value.UpgradeLevel = upgradeLevel;
                continue;
            case 3:
                if (value == null) {
                    global::taltalia.model.SharedClientUnit created = new global::taltalia.model.SharedClientUnit();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                int count = reader.ReadInt32();
                value.Count = count;
                continue;
            case 4:
                if (value == null) {
                    global::taltalia.model.SharedClientUnit created = new global::taltalia.model.SharedClientUnit();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                long power = reader.ReadInt64();
                value.Power = power;
                continue;
            default:
                if (value == null) {
                    global::taltalia.model.SharedClientUnit created = new global::taltalia.model.SharedClientUnit();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                reader.SkipField();
                continue;
        }
        if (value == null) {
            global::taltalia.model.SharedClientUnit created = new global::taltalia.model.SharedClientUnit();
            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes a SharedTrapDamage as three int32 varint fields (1, 2 and 5) and two doubles (3 and
    /// 4) encoded as Fixed64, each skipped when it equals zero.
    /// </summary>
    private static void Write(global::taltalia.model.SharedTrapDamage value, global::ProtoBuf.ProtoWriter writer) {
        if ((object)((object)value).GetType() != (object)typeof(global::taltalia.model.SharedTrapDamage)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.model.SharedTrapDamage), ((object)value).GetType());
        }
        int attacker = value.Attacker;
        if (attacker != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(attacker, writer);
        }
        int target = value.Target;
        if (target != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(target, writer);
        }
        // Doubles use WireType.Fixed64, eight bytes each. The != 0.0 test is false for both 0.0
        // and -0.0, so negative zero is dropped and the reader keeps whatever the instance held.
        // NaN compares unequal to 0.0, so it is written.
        double damage = value.Damage;
        if (damage != 0.0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed64, writer);
            global::ProtoBuf.ProtoWriter.WriteDouble(damage, writer);
        }
        double hp = value.HP;
        if (hp != 0.0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed64, writer);
            global::ProtoBuf.ProtoWriter.WriteDouble(hp, writer);
        }
        // CellID is field 5 and is written after the doubles. The reader accepts it in any
        // position.
        int cellId = value.CellID;
        if (cellId != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(cellId, writer);
        }
    }

    /// <summary>
    /// Reads a SharedTrapDamage. Cases 3 and 4 use ReadDouble to match the Fixed64 values written
    /// above, and the other cases read int32 varints.
    /// </summary>
    private static global::taltalia.model.SharedTrapDamage Read(global::taltalia.model.SharedTrapDamage value, global::ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
            case 1:
                if (value == null) {
                    global::taltalia.model.SharedTrapDamage created = new global::taltalia.model.SharedTrapDamage();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                int attacker = reader.ReadInt32();
                value.Attacker = attacker;
                continue;
            case 2:
                if (value == null) {
                    global::taltalia.model.SharedTrapDamage created = new global::taltalia.model.SharedTrapDamage();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                int target = reader.ReadInt32();
                value.Target = target;
                continue;
            case 3:
                if (value == null) {
                    global::taltalia.model.SharedTrapDamage created = new global::taltalia.model.SharedTrapDamage();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                double damage = reader.ReadDouble();
                value.Damage = damage;
                continue;
            case 4:
                if (value == null) {
                    global::taltalia.model.SharedTrapDamage created = new global::taltalia.model.SharedTrapDamage();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                double hp = reader.ReadDouble();
                value.HP = hp;
                continue;
            case 5:
                if (value == null) {
                    global::taltalia.model.SharedTrapDamage created = new global::taltalia.model.SharedTrapDamage();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                int cellId = reader.ReadInt32();
                value.CellID = cellId;
                continue;
            default:
                if (value == null) {
                    global::taltalia.model.SharedTrapDamage created = new global::taltalia.model.SharedTrapDamage();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                reader.SkipField();
                continue;
        }
        if (value == null) {
            global::taltalia.model.SharedTrapDamage created = new global::taltalia.model.SharedTrapDamage();
            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes a SharedTrapData as OwnerID (int64, field 1) and Lifetime (int32, field 2), leaving
    /// out any field that is zero.
    /// </summary>
    private static void Write(global::taltalia.model.SharedTrapData value, global::ProtoBuf.ProtoWriter writer) {
        if ((object)((object)value).GetType() != (object)typeof(global::taltalia.model.SharedTrapData)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.model.SharedTrapData), ((object)value).GetType());
        }
        long ownerId = value.OwnerID;
        if (ownerId != 0L) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt64(ownerId, writer);
        }
        int lifetime = value.Lifetime;
        if (lifetime != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(lifetime, writer);
        }
    }

    /// <summary>
    /// Reads a SharedTrapData. An empty sub-message still yields a new instance, with neither
    /// property set by the reader.
    /// </summary>
    private static global::taltalia.model.SharedTrapData Read(global::taltalia.model.SharedTrapData value, global::ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
            case 1:
                if (value == null) {
                    global::taltalia.model.SharedTrapData created = new global::taltalia.model.SharedTrapData();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                long ownerId = reader.ReadInt64();
                value.OwnerID = ownerId;
                continue;
            case 2:
                if (value == null) {
                    global::taltalia.model.SharedTrapData created = new global::taltalia.model.SharedTrapData();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                int lifetime = reader.ReadInt32();
                value.Lifetime = lifetime;
                continue;
            default:
                if (value == null) {
                    global::taltalia.model.SharedTrapData created = new global::taltalia.model.SharedTrapData();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                reader.SkipField();
                continue;
        }
        if (value == null) {
            global::taltalia.model.SharedTrapData created = new global::taltalia.model.SharedTrapData();
            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes a SharedUnitTarget as ID (field 1) and Distance (field 2), both int32 varints omitted
    /// when zero. Under standard varint encoding, a Distance of -1 would take ten bytes.
    /// </summary>
    private static void Write(global::taltalia.model.SharedUnitTarget value, global::ProtoBuf.ProtoWriter writer) {
        if ((object)((object)value).GetType() != (object)typeof(global::taltalia.model.SharedUnitTarget)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.model.SharedUnitTarget), ((object)value).GetType());
        }
        int id = value.ID;
        if (id != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(id, writer);
        }
        int distance = value.Distance;
        if (distance != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(distance, writer);
        }
    }

    /// <summary>
    /// Reads SharedUnitTarget fields into ID and Distance. Repeated headers for the same field
    /// overwrite each other, so the last value read is the one kept.
    /// </summary>
    private static global::taltalia.model.SharedUnitTarget Read(global::taltalia.model.SharedUnitTarget value, global::ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) switch (field) {
            case 1:
                if (value == null) {
                    global::taltalia.model.SharedUnitTarget created = new global::taltalia.model.SharedUnitTarget();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                int id = reader.ReadInt32();
                value.ID = id;
                continue;
            case 2:
                if (value == null) {
                    global::taltalia.model.SharedUnitTarget created = new global::taltalia.model.SharedUnitTarget();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                int distance = reader.ReadInt32();
                value.Distance = distance;
                continue;
            default:
                if (value == null) {
                    global::taltalia.model.SharedUnitTarget created = new global::taltalia.model.SharedUnitTarget();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    value = created;
                }
                reader.SkipField();
                continue;
        }
        if (value == null) {
            global::taltalia.model.SharedUnitTarget created = new global::taltalia.model.SharedUnitTarget();
            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
            value = created;
        }
        return value;
    }

    /// <summary>
    /// Writes a SharedWallet by emitting each entry of its chips dictionary as a separate
    /// length-delimited sub-message under field 1, the usual protobuf shape for a map. No other
    /// wallet fields are written here.
    /// </summary>
    private static void Write(global::taltalia.model.SharedWallet value, global::ProtoBuf.ProtoWriter writer) {
        if ((object)((object)value).GetType() != (object)typeof(global::taltalia.model.SharedWallet)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.model.SharedWallet), ((object)value).GetType());
        }
        
        // A null dictionary writes nothing. Dictionary enumeration order is not specified, so two
        // wallets with equal contents may write their entries in different orders.
        System.Collections.Generic.Dictionary<global::taltalia.enums.ChipKind, int> chips = value.chips;
        if (chips != null) {
            using (System.Collections.Generic.Dictionary<global::taltalia.enums.ChipKind, int>.Enumerator chipEnumerator = chips.GetEnumerator()) {
                while (chipEnumerator.MoveNext()) {
                    System.Collections.Generic.KeyValuePair<global::taltalia.enums.ChipKind, int> entry = chipEnumerator.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                    // The entry is a KeyValuePair struct, so null is passed as the framed object.
                    // The returned token must still be paired with EndSubItem to close the frame.
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object)null, writer);
                    // The pair's key and value are written by the Write overload for
                    // KeyValuePair<ChipKind, int>, inside the frame opened above.
                    Write(entry, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
    }
}
