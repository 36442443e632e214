/*
 * Encodes and decodes several game network and model types in the protobuf wire format, as part of
 * a protobuf-net TypeModel. Each Read overload loops over field headers until the reader returns
 * 0. It creates its object on the first header it sees when the caller passed null, and records
 * the new object with the reader through NoteObject. It then sets one property per known field
 * number and skips unknown fields. Each Write overload accepts only the exact declared type and
 * emits fields in ascending number order. Nested messages are bracketed by StartSubItem/EndSubItem
 * and handed to the overload for their type. Enum values are translated case by case between
 * members and wire integers in both directions, and an unmapped value raises an exception.
 */
using taltalia.abilities;
using taltalia.enums;
using taltalia.model;
using taltalia.network.data;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

public sealed partial class TaltaliaSerializer : TypeModel
{

    /// <summary>
    /// Fills the given ErrorCodeData, or a new one when obj is null, from fields 1 to 3 and returns
    /// it. The result is never null, because even a message with no fields reaches case 0, which
    /// creates the instance.
    /// </summary>
    private static taltalia.network.data.ErrorCodeData Read(taltalia.network.data.ErrorCodeData obj, ProtoReader reader)
    {
        // Declared outside the loop but only assigned inside case 1, directly before it is stored,
        // so a message without field 1 never touches ErrorID.
        taltalia.enums.ErrorCode errorCode = default(ErrorCode);
        while (true)
        {
            int num;
            // ReadFieldHeader yields the field number of the next entry, or 0 at the end of the
            // current message or sub-item, which is the only way out of the loop.
            switch (num = reader.ReadFieldHeader())
            {
                case 1:
                    {
                        // Object creation is lazy and repeated in every case, so whichever field
                        // arrives first creates and registers the instance; later cases find obj
                        // non-null and reuse it.
                        if (obj == null)
                        {
                            taltalia.network.data.ErrorCodeData created = new taltalia.network.data.ErrorCodeData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // The wire integer is mapped explicitly, so wire 1 becomes NOT_AUTHED and
                        // wire 3 becomes NOT_YOUR_TURN, independent of the members' underlying
                        // numbers. Only 1 to 32 are accepted, so a wire value of 0 for this field
                        // is rejected.
                        num = reader.ReadInt32();
                        switch (num)
                        {
                            case 1:
                                errorCode = ErrorCode.NOT_AUTHED;
                                break;
                            case 2:
                                errorCode = ErrorCode.NO_ACTIVE_GAME_FOUND;
                                break;
                            case 3:
                                errorCode = ErrorCode.NOT_YOUR_TURN;
                                break;
                            case 4:
                                errorCode = ErrorCode.REQUEST_IS_UNKNOWN;
                                break;
                            case 5:
                                errorCode = ErrorCode.NO_CELLS_SELECTED;
                                break;
                            case 6:
                                errorCode = ErrorCode.CELL_SELECTION_FAILED;
                                break;
                            case 7:
                                errorCode = ErrorCode.ALREADY_POSTED_EGG;
                                break;
                            case 8:
                                errorCode = ErrorCode.REWARD_IS_AREADY_TAKEN;
                                break;
                            case 9:
                                errorCode = ErrorCode.NO_REWARD_AVAIL;
                                break;
                            case 10:
                                errorCode = ErrorCode.TEMPLATE_NOT_FOUND;
                                break;
                            case 11:
                                errorCode = ErrorCode.NOT_ENOUGHT_CHIPS;
                                break;
                            case 12:
                                errorCode = ErrorCode.ARMY_REQUIRED;
                                break;
                            case 13:
                                errorCode = ErrorCode.UNIT_COUNT_ZERO;
                                break;
                            case 14:
                                errorCode = ErrorCode.ACTION_BLOCKED;
                                break;
                            case 15:
                                errorCode = ErrorCode.GIFT_NOT_FOUND;
                                break;
                            case 16:
                                errorCode = ErrorCode.NO_RUNE_OF_SPEED;
                                break;
                            case 17:
                                errorCode = ErrorCode.NO_ITEMS;
                                break;
                            case 18:
                                errorCode = ErrorCode.CONTENT_ERROR;
                                break;
                            case 19:
                                errorCode = ErrorCode.ATTACKER_IS_DEAD;
                                break;
                            case 20:
                                errorCode = ErrorCode.TARGET_IS_DEAD;
                                break;
                            case 21:
                                errorCode = ErrorCode.RANK_REWARD_IS_TAKEN;
                                break;
                            case 22:
                                errorCode = ErrorCode.RANK_REWARD_NOT_AVAIL_FOR_YOU;
                                break;
                            case 23:
                                errorCode = ErrorCode.NO_SKILL;
                                break;
                            case 24:
                                errorCode = ErrorCode.NO_SKILL_LOGIC;
                                break;
                            case 25:
                                errorCode = ErrorCode.SKILL_LOGIC_NOT_AVAIL;
                                break;
                            case 26:
                                errorCode = ErrorCode.SKILL_EMPTY_TARGETS;
                                break;
                            case 27:
                                errorCode = ErrorCode.NO_HERO;
                                break;
                            case 28:
                                errorCode = ErrorCode.EFFECT_IS_NOT_ACTIVE;
                                break;
                            case 29:
                                errorCode = ErrorCode.TRAP_IS_ALREADY_SET;
                                break;
                            case 30:
                                errorCode = ErrorCode.PET_SUMMONED;
                                break;
                            case 31:
                                errorCode = ErrorCode.NO_TUNNEL;
                                break;
                            case 32:
                                errorCode = ErrorCode.ARENA_NOT_FOUND;
                                break;
                            // Any wire value outside 1 to 32, including 0 and negatives, lands
                            // here and raises an exception instead of storing an unknown code.
                            default:
                                reader.ThrowEnumException(typeof(ErrorCode), num);
                                break;
                        }
                        // Reached only after a successful mapping, so ErrorID always holds one of
                        // the 32 listed members when set from the wire.
                        obj.ErrorID = errorCode;
                        continue;
                    }
                case 2:
                    {
                        if (obj == null)
                        {
                            taltalia.network.data.ErrorCodeData created = new taltalia.network.data.ErrorCodeData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // Param1 and Param2 are stored as raw 32-bit integers with no range check;
                        // their meaning depends on the error code.
                        num = reader.ReadInt32();
                        obj.Param1 = num;
                        continue;
                    }
                case 3:
                    {
                        if (obj == null)
                        {
                            taltalia.network.data.ErrorCodeData created = new taltalia.network.data.ErrorCodeData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        num = reader.ReadInt32();
                        obj.Param2 = num;
                        continue;
                    }
                // Unknown field numbers are consumed and discarded, which keeps the reader
                // positioned at the next header. Messages carrying extra fields still decode.
                default:
                    {
                        if (obj == null)
                        {
                            taltalia.network.data.ErrorCodeData created = new taltalia.network.data.ErrorCodeData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        reader.SkipField();
                        continue;
                    }
                // C# evaluates switch labels by value, not by position, so placing case 0 after
                // default does not change which branch runs.
                case 0:
                    {
                        if (obj == null)
                        {
                            taltalia.network.data.ErrorCodeData created = new taltalia.network.data.ErrorCodeData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        return obj;
                    }
            }
        }
    }

    /// <summary>
    /// Writes RequestJoinArena as fields 1 to 8. Unlike the other writers here, the integer fields
    /// 2, 3 and 5 to 8 are written even when zero, so Level = 0 still produces field 5 with varint
    /// 0 on the wire.
    /// </summary>
    private static void Write(taltalia.network.data.RequestJoinArena obj, ProtoWriter writer)
    {
        // Only the exact type is accepted; a derived instance falls through to
        // ThrowUnexpectedSubtype.
        if (object.ReferenceEquals(obj.GetType(), typeof(taltalia.network.data.RequestJoinArena)))
        {
            // The list becomes repeated field 1 with one header per element, not a packed block. A
            // null or empty list produces no bytes for this field.
            List<SharedClientUnit> selectedUnits = obj.SelectedUnits;
            if (selectedUnits != null)
            {
                foreach (SharedClientUnit item in selectedUnits)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    // The token returned here must go to the matching EndSubItem. Together they
                    // give the nested message a length prefix covering exactly what Write(item)
                    // emits.
                    SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                    Write(item, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            int towerUpgrade = obj.TowerUpgrade;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(towerUpgrade, writer);
            // UserID is written as a varint; a negative 64-bit value takes the full ten bytes that
            // protobuf uses for negative varints.
            long userID = obj.UserID;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt64(userID, writer);
            // The hero is optional: when it is null, field 4 is left out entirely and a reader
            // keeps whatever SelectedHero it already had.
            SharedHero selectedHero = obj.SelectedHero;
            if (selectedHero != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(selectedHero, writer);
                Write(selectedHero, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            int level = obj.Level;
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoWriter.WriteInt32(level, writer);
            int experience = obj.Experience;
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoWriter.WriteInt32(experience, writer);
            int winCount = obj.WinCount;
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteInt32(winCount, writer);
            int totalGames = obj.TotalGames;
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoWriter.WriteInt32(totalGames, writer);
            // Returns before the subtype check below, so that throw runs only when the exact-type
            // test failed.
            return;
        }
        TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.network.data.RequestJoinArena), obj.GetType());
    }

    /// <summary>
    /// Reads RequestJoinArena, merging into obj when one is passed in. Lists are appended to, the
    /// hero is filled in place, and scalars are overwritten by the last occurrence of their field.
    /// </summary>
    private static taltalia.network.data.RequestJoinArena Read(taltalia.network.data.RequestJoinArena obj, ProtoReader reader)
    {
        while (true)
        {
            int num;
            switch (num = reader.ReadFieldHeader())
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            taltalia.network.data.RequestJoinArena created = new taltalia.network.data.RequestJoinArena();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // When obj already holds a list, new units are appended to it rather than
                        // replacing it. This also applies when field 1 reappears later in the same
                        // message.
                        List<SharedClientUnit> selectedUnits = obj.SelectedUnits;

                        // Keeps the starting list reference so the code can tell afterwards
                        // whether a fresh list was allocated below.
                        var original = selectedUnits;
                        if (selectedUnits == null)
                        {
                            selectedUnits = new List<SharedClientUnit>();
                        }
                        // Remembers field 1 so the loop keeps consuming consecutive field 1
                        // entries without returning to the outer switch.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            List<SharedClientUnit> target = selectedUnits;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // Each unit is read into a new instance (null argument) inside its own
                            // sub-item and then appended; duplicates are kept as separate entries.
                            SharedClientUnit unit = Read((SharedClientUnit)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            target.Add(unit);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // If a list was newly allocated, it is assigned to the property. If the
                        // existing list was reused, items were already added in place and the
                        // setter is not called. For example, a null SelectedUnits gives original
                        // null versus a new list, so the new list is assigned.
                        original = (original == selectedUnits ? null : selectedUnits);
                        if (original != null)
                        {
                            obj.SelectedUnits = original;
                        }
                        continue;
                    }
                case 2:
                    {
                        if (obj == null)
                        {
                            taltalia.network.data.RequestJoinArena created = new taltalia.network.data.RequestJoinArena();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        num = reader.ReadInt32();
                        obj.TowerUpgrade = num;
                        continue;
                    }
                case 3:
                    {
                        if (obj == null)
                        {
                            taltalia.network.data.RequestJoinArena created = new taltalia.network.data.RequestJoinArena();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // UserID uses a 64-bit read to match the Int64 written for field 3; a
                        // 32-bit read would not cover the full range.
                        long userID = reader.ReadInt64();
                        obj.UserID = userID;
                        continue;
                    }
                case 4:
                    {
                        if (obj == null)
                        {
                            taltalia.network.data.RequestJoinArena created = new taltalia.network.data.RequestJoinArena();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // The existing hero, possibly null, is passed to Read so its properties
                        // are updated in place instead of being replaced.
                        SharedHero selectedHero = obj.SelectedHero;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        SharedHero hero = Read(selectedHero, reader);
                        ProtoReader.EndSubItem(token, reader);
                        // The property is overwritten only with a non-null result, so a null
                        // returned here leaves any prior SelectedHero as it was.
                        if (hero != null)
                        {
                            obj.SelectedHero = hero;
                        }
                        continue;
                    }
                case 5:
                    {
                        if (obj == null)
                        {
                            taltalia.network.data.RequestJoinArena created = new taltalia.network.data.RequestJoinArena();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        num = reader.ReadInt32();
                        obj.Level = num;
                        continue;
                    }
                case 6:
                    {
                        if (obj == null)
                        {
                            taltalia.network.data.RequestJoinArena created = new taltalia.network.data.RequestJoinArena();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        num = reader.ReadInt32();
                        obj.Experience = num;
                        continue;
                    }
                case 7:
                    {
                        if (obj == null)
                        {
                            taltalia.network.data.RequestJoinArena created = new taltalia.network.data.RequestJoinArena();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        num = reader.ReadInt32();
                        obj.WinCount = num;
                        continue;
                    }
                case 8:
                    {
                        if (obj == null)
                        {
                            taltalia.network.data.RequestJoinArena created = new taltalia.network.data.RequestJoinArena();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        num = reader.ReadInt32();
                        obj.TotalGames = num;
                        continue;
                    }
                // Unknown fields are skipped here exactly as in the ErrorCodeData reader.
                default:
                    {
                        if (obj == null)
                        {
                            taltalia.network.data.RequestJoinArena created = new taltalia.network.data.RequestJoinArena();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        reader.SkipField();
                        continue;
                    }
                case 0:
                    {
                        if (obj == null)
                        {
                            taltalia.network.data.RequestJoinArena created = new taltalia.network.data.RequestJoinArena();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        return obj;
                    }
            }
        }
    }

    /// <summary>
    /// Writes SharedAbilityUpgrade, leaving out any field whose value is 0. For example, ID 5 with
    /// UpgradeLevel 0 produces only field 1, and a reader then keeps its default for UpgradeLevel.
    /// </summary>
    private static void Write(SharedAbilityUpgrade obj, ProtoWriter writer)
    {
        if (object.ReferenceEquals(obj.GetType(), typeof(SharedAbilityUpgrade)))
        {
            int id = obj.ID;
            if (id != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(id, writer);
            }
            int upgradeLevel = obj.UpgradeLevel;
            if (upgradeLevel != 0)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(upgradeLevel, writer);
                // This return sits inside the UpgradeLevel branch; when UpgradeLevel is 0 control
                // skips the else and reaches the end of the method anyway.
                return;
            }
        }
        else
        {
            // Reached only for a runtime type other than SharedAbilityUpgrade itself, before any
            // field is written.
            TypeModel.ThrowUnexpectedSubtype(typeof(SharedAbilityUpgrade), obj.GetType());
        }
    }

    /// <summary>
    /// Reads SharedAbilityUpgrade. A field absent from the message leaves the matching property
    /// untouched, which for a freshly created object means 0, mirroring the zero-skipping writer.
    /// </summary>
    private static SharedAbilityUpgrade Read(SharedAbilityUpgrade obj, ProtoReader reader)
    {
        while (true)
        {
            int num;
            switch (num = reader.ReadFieldHeader())
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            SharedAbilityUpgrade created = new SharedAbilityUpgrade();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        num = reader.ReadInt32();
                        obj.ID = num;
                        continue;
                    }
                case 2:
                    {
                        if (obj == null)
                        {
                            SharedAbilityUpgrade created = new SharedAbilityUpgrade();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        num = reader.ReadInt32();
                        obj.UpgradeLevel = num;
                        continue;
                    }
                default:
                    {
                        if (obj == null)
                        {
                            SharedAbilityUpgrade created = new SharedAbilityUpgrade();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        reader.SkipField();
                        continue;
                    }
                case 0:
                    {
                        if (obj == null)
                        {
                            SharedAbilityUpgrade created = new SharedAbilityUpgrade();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        return obj;
                    }
            }
        }
    }

    /// <summary>
    /// Writes SharedArenaUnit, leaving out zero and default values for every scalar and enum field.
    /// The four stats are doubles written as Fixed64, eight bytes each.
    /// </summary>
    private static void Write(SharedArenaUnit obj, ProtoWriter writer)
    {
        if (object.ReferenceEquals(obj.GetType(), typeof(SharedArenaUnit)))
        {
            long ownerID = obj.OwnerID;
            if (ownerID != 0L)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt64(ownerID, writer);
            }
            int id = obj.ID;
            if (id != 0)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(id, writer);
            }
            int templateID = obj.TemplateID;
            if (templateID != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(templateID, writer);
            }
            double hp = obj.HP;
            // The test uses IEEE comparison: -0.0 equals 0.0 and is not written, while NaN is
            // unequal to 0.0 and is written.
            if (hp != 0.0)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Fixed64, writer);
                ProtoWriter.WriteDouble(hp, writer);
            }
            double maxHP = obj.MaxHP;
            if (maxHP != 0.0)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Fixed64, writer);
                ProtoWriter.WriteDouble(maxHP, writer);
            }
            double attack = obj.Attack;
            if (attack != 0.0)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Fixed64, writer);
                ProtoWriter.WriteDouble(attack, writer);
            }
            double armor = obj.Armor;
            if (armor != 0.0)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.Fixed64, writer);
                ProtoWriter.WriteDouble(armor, writer);
            }
            // Effects is repeated field 8, one length-delimited sub-message per entry. A null or
            // empty list writes nothing.
            List<SharedAbilityEffect> effects = obj.Effects;
            if (effects != null)
            {
                foreach (SharedAbilityEffect item in effects)
                {
                    ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(item, writer);
                    Write(item, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            UnitStateType stateType = obj.StateType;
            // A state whose underlying value is 0 is not written at all, so a reader keeps its
            // previous StateType for that case.
            if (stateType != 0)
            {
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
                // Each named member is mapped explicitly to a wire number from 0 to 4, so the wire
                // format does not depend on the enum's underlying values.
                switch (stateType)
                {
                    case UnitStateType.NORMAL:
                        ProtoWriter.WriteInt32(0, writer);
                        break;
                    case UnitStateType.STUNNED:
                        ProtoWriter.WriteInt32(1, writer);
                        break;
                    case UnitStateType.MICE:
                        ProtoWriter.WriteInt32(2, writer);
                        break;
                    case UnitStateType.CHEESE:
                        ProtoWriter.WriteInt32(3, writer);
                        break;
                    case UnitStateType.SLEPT:
                        ProtoWriter.WriteInt32(4, writer);
                        break;
                    default:
                        // A value with no named case raises an exception; by then the field 9
                        // header has already been emitted.
                        ProtoWriter.ThrowEnumException(writer, stateType);
                        break;
                }
            }
            ArenaUnitType type = obj.Type;
            // The same zero test as StateType: a Type whose underlying value is 0 is left off the
            // wire.
            if (type != 0)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
                // Maps the seven members to wire numbers 0 to 6; CLOUD, for example, is written as
                // 6.
                switch (type)
                {
                    case ArenaUnitType.UNIT:
                        ProtoWriter.WriteInt32(0, writer);
                        break;
                    case ArenaUnitType.GATE:
                        ProtoWriter.WriteInt32(1, writer);
                        break;
                    case ArenaUnitType.HERO:
                        ProtoWriter.WriteInt32(2, writer);
                        break;
                    case ArenaUnitType.PET:
                        ProtoWriter.WriteInt32(3, writer);
                        break;
                    case ArenaUnitType.BOSS:
                        ProtoWriter.WriteInt32(4, writer);
                        break;
                    case ArenaUnitType.CHEST:
                        ProtoWriter.WriteInt32(5, writer);
                        break;
                    case ArenaUnitType.CLOUD:
                        ProtoWriter.WriteInt32(6, writer);
                        break;
                    default:
                        // Any ArenaUnitType value with no named case raises an exception here.
                        ProtoWriter.ThrowEnumException(writer, type);
                        break;
                }
            }
            return;
        }
        TypeModel.ThrowUnexpectedSubtype(typeof(SharedArenaUnit), obj.GetType());
    }

    /// <summary>
    /// Reads SharedArenaUnit, merging into obj when one is passed in. Doubles are read as Fixed64
    /// to match the writer, and enum fields are translated back through explicit tables.
    /// </summary>
    private static SharedArenaUnit Read(SharedArenaUnit obj, ProtoReader reader)
    {

        // These locals hold the decoded enum values; each is assigned in its mapping switch just
        // before being stored on obj.
        UnitStateType stateType = default(UnitStateType);
        ArenaUnitType unitType = default(ArenaUnitType);

        while (true)
        {
            int num;
            switch (num = reader.ReadFieldHeader())
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            SharedArenaUnit created = new SharedArenaUnit();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // Field 1 is read as 64-bit to match the Int64 the writer emits for
                        // OwnerID.
                        long ownerID = reader.ReadInt64();
                        obj.OwnerID = ownerID;
                        continue;
                    }
                case 2:
                    {
                        if (obj == null)
                        {
                            SharedArenaUnit created = new SharedArenaUnit();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        num = reader.ReadInt32();
                        obj.ID = num;
                        continue;
                    }
                case 3:
                    {
                        if (obj == null)
                        {
                            SharedArenaUnit created = new SharedArenaUnit();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        num = reader.ReadInt32();
                        obj.TemplateID = num;
                        continue;
                    }
                case 4:
                    {
                        if (obj == null)
                        {
                            SharedArenaUnit created = new SharedArenaUnit();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // Fields 4 to 7 are read as doubles to match the Fixed64 encoding the
                        // writer uses.
                        double hp = reader.ReadDouble();
                        obj.HP = hp;
                        continue;
                    }
                case 5:
                    {
                        if (obj == null)
                        {
                            SharedArenaUnit created = new SharedArenaUnit();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        double maxHP = reader.ReadDouble();
                        obj.MaxHP = maxHP;
                        continue;
                    }
                case 6:
                    {
                        if (obj == null)
                        {
                            SharedArenaUnit created = new SharedArenaUnit();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        double attack = reader.ReadDouble();
                        obj.Attack = attack;
                        continue;
                    }
                case 7:
                    {
                        if (obj == null)
                        {
                            SharedArenaUnit created = new SharedArenaUnit();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        double armor = reader.ReadDouble();
                        obj.Armor = armor;
                        continue;
                    }
                case 8:
                    {
                        if (obj == null)
                        {
                            SharedArenaUnit created = new SharedArenaUnit();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // Same merge pattern as SelectedUnits: an existing Effects list is
                        // appended to in place, and a newly created list is assigned only when one
                        // was allocated.
                        List<SharedAbilityEffect> effects = obj.Effects;

                        var original = effects;
                        if (effects == null)
                        {
                            effects = new List<SharedAbilityEffect>();
                        }
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            List<SharedAbilityEffect> target = effects;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // Each effect is read into a fresh instance inside its own sub-item
                            // before being appended.
                            SharedAbilityEffect effect = Read((SharedAbilityEffect)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            target.Add(effect);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        original = (original == effects ? null : effects);
                        if (original != null)
                        {
                            obj.Effects = original;
                        }
                        continue;
                    }
                case 9:
                    {
                        if (obj == null)
                        {
                            SharedArenaUnit created = new SharedArenaUnit();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // Unlike the ErrorCode table, wire 0 is valid here and maps to NORMAL;
                        // only values outside 0 to 4 are rejected.
                        num = reader.ReadInt32();
                        switch (num)
                        {
                            case 0:
                                stateType = UnitStateType.NORMAL;
                                break;
                            case 1:
                                stateType = UnitStateType.STUNNED;
                                break;
                            case 2:
                                stateType = UnitStateType.MICE;
                                break;
                            case 3:
                                stateType = UnitStateType.CHEESE;
                                break;
                            case 4:
                                stateType = UnitStateType.SLEPT;
                                break;
                            default:
                                // A wire value outside 0 to 4 raises an exception rather than
                                // storing an undefined state.
                                reader.ThrowEnumException(typeof(UnitStateType), num);
                                break;
                        }
                        obj.StateType = stateType;
                        continue;
                    }
                case 10:
                    {
                        if (obj == null)
                        {
                            SharedArenaUnit created = new SharedArenaUnit();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // Accepts wire values 0 to 6; for example, 4 becomes BOSS. Anything else
                        // is rejected below.
                        num = reader.ReadInt32();
                        switch (num)
                        {
                            case 0:
                                unitType = ArenaUnitType.UNIT;
                                break;
                            case 1:
                                unitType = ArenaUnitType.GATE;
                                break;
                            case 2:
                                unitType = ArenaUnitType.HERO;
                                break;
                            case 3:
                                unitType = ArenaUnitType.PET;
                                break;
                            case 4:
                                unitType = ArenaUnitType.BOSS;
                                break;
                            case 5:
                                unitType = ArenaUnitType.CHEST;
                                break;
                            case 6:
                                unitType = ArenaUnitType.CLOUD;
                                break;
                            default:
                                // Any wire value outside 0 to 6 raises an exception.
                                reader.ThrowEnumException(typeof(ArenaUnitType), num);
                                break;
                        }
                        // Assigned only after a successful mapping, so Type always holds one of
                        // the seven listed members when set from the wire.
                        obj.Type = unitType;
                        continue;
                    }
                default:
                    {
                        if (obj == null)
                        {
                            SharedArenaUnit created = new SharedArenaUnit();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // Unknown fields are discarded so decoding resumes at the next header.
                        reader.SkipField();
                        continue;
                    }
                case 0:
                    {
                        if (obj == null)
                        {
                            SharedArenaUnit created = new SharedArenaUnit();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        return obj;
                    }
            }
        }
    }

    /// <summary>
    /// Writes SharedArmy: OwnerID when non-zero, each dictionary entry as repeated field 2, and the
    /// wallet as optional field 3.
    /// </summary>
    private static void Write(SharedArmy obj, ProtoWriter writer)
    {
        if (object.ReferenceEquals(obj.GetType(), typeof(SharedArmy)))
        {
            long ownerID = obj.OwnerID;
            if (ownerID != 0L)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt64(ownerID, writer);
            }
            Dictionary<int, SharedServerUnit> units = obj.Units;
            // A null dictionary writes nothing for field 2; otherwise entries are written in the
            // dictionary's enumeration order.
            if (units != null)
            {
                foreach (KeyValuePair<int, SharedServerUnit> item in units)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    // The sub-item is opened with null instead of an instance, and the key-value
                    // pair is encoded by the KeyValuePair overload of Write.
                    SubItemToken token = ProtoWriter.StartSubItem(null, writer);
                    Write(item, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            // The wallet is optional: when it is null, field 3 is omitted.
            SharedWallet wallet = obj.Wallet;
            if (wallet != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(wallet, writer);
                Write(wallet, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            // Returns before the subtype check, so ThrowUnexpectedSubtype runs only for a runtime
            // type other than SharedArmy.
            return;
        }
        TypeModel.ThrowUnexpectedSubtype(typeof(SharedArmy), obj.GetType());
    }
}
