/*
 * Converts attack, summon, friend and auth messages between objects and the protobuf wire format
 * using protobuf-net's ProtoWriter and ProtoReader. Each Write overload emits its fields in
 * ascending field-number order. Nested messages such as AbilityEvent, SharedArenaUnit and
 * SharedWallet are written inside length-prefixed sub-items by calling the matching overload of
 * this class. Each Read overload loops over field headers and can either fill an instance passed
 * in or create one the first time any field arrives. Write and Read for one type must agree on
 * field numbers, wire types and enum integer codes, so a change to one side needs the same change
 * to the other.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

/// <summary>
/// Type Model
/// </summary>
public sealed partial class TaltaliaSerializer : TypeModel
{
    /// <summary>
    /// Writes only the fields that differ from their type default, so an attack result with all
    /// zeros and false flags produces an empty message. Read then leaves those members at whatever
    /// the parameterless constructor sets.
    /// </summary>
    private static void Write(taltalia.network.data.UnitAttackResultData a, ProtoWriter b)
    {
        // An exact type check: an instance of any derived type goes to ThrowUnexpectedSubtype
        // instead of being written with this field layout.
        if (a.GetType() != typeof(taltalia.network.data.UnitAttackResultData)) ThrowUnexpectedSubtype(typeof(taltalia.network.data.UnitAttackResultData), a.GetType());
        int field_AttackerID = a.AttackerID;
        // Zero IDs are left off the wire, which saves bytes. A receiver therefore cannot tell an
        // explicit 0 from an absent field.
        if (field_AttackerID != (default(int)))
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(field_AttackerID, b);
        }

        int field_TargetID = a.TargetID;
        if (field_TargetID != (default(int)))
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32(field_TargetID, b);
        }

        double field_HP = a.HP;
        // The check uses ordinary double equality. Negative zero compares equal to 0.0 and is
        // dropped, while NaN compares unequal and is written as eight Fixed64 bytes.
        if (field_HP != (default(double)))
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed64, b);
            ProtoWriter.WriteDouble(field_HP, b);
        }

        double field_Damage = a.Damage;
        if (field_Damage != (default(double)))
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Fixed64, b);
            ProtoWriter.WriteDouble(field_Damage, b);
        }

        List<taltalia.abilities.events.AbilityEvent> field_Abilities = a.Abilities;
        // A null list and an empty list both produce no field 5 entries, so the reader cannot tell
        // the two apart.
        if (field_Abilities != null)
        {
            List<taltalia.abilities.events.AbilityEvent> vals = field_Abilities;
            foreach (var obj in vals)
            {
                // Each ability is its own field 5 entry (repeated, not packed). StartSubItem and
                // EndSubItem wrap the nested message in a length prefix so the reader knows where
                // the ability ends.
                ProtoWriter.WriteFieldHeader(5, WireType.String, b);
                SubItemToken token = ProtoWriter.StartSubItem(obj, b);
                Write(obj, b);
                ProtoWriter.EndSubItem(token, b);
            }
        }

        bool field_Evaded = a.Evaded;
        if (field_Evaded != (default(bool)))
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
            ProtoWriter.WriteBoolean(field_Evaded, b);
        }

        bool field_Crit = a.Crit;
        if (field_Crit != (default(bool)))
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, b);
            ProtoWriter.WriteBoolean(field_Crit, b);
        }

    }

    /// <summary>
    /// Merges fields into a, or into a new instance if a is null, until the reader reports no more
    /// headers. A field number that appears more than once overwrites scalars with the last value
    /// and appends to lists. The returned object is the one to use, because a may be replaced by a
    /// new instance.
    /// </summary>
    private static taltalia.network.data.UnitAttackResultData Read(taltalia.network.data.UnitAttackResultData a, ProtoReader b)
    {
        int num;
        // ReadFieldHeader returns 0 at the end of the stream or of the enclosing sub-item, which
        // ends the loop.
        while ((num = b.ReadFieldHeader()) > 0)
        {
            taltalia.network.data.UnitAttackResultData newA;
            switch (num)
            {
            case 1:
                {
                    // The target is created only when the first field arrives. Every later case
                    // reuses it because a is set to newA before the case continues.
                    newA = ((a != null) ? a : new taltalia.network.data.UnitAttackResultData());
                    // Only an instance created here is passed to NoteObject; an instance supplied
                    // by the caller is not registered again.
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    int field_AttackerID = b.ReadInt32();
                    newA.AttackerID = field_AttackerID;
                    a = newA;
                    continue;
                }
            case 2:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.UnitAttackResultData());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    int field_TargetID = b.ReadInt32();
                    newA.TargetID = field_TargetID;
                    a = newA;
                    continue;
                }
            case 3:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.UnitAttackResultData());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    double field_HP = b.ReadDouble();
                    newA.HP = field_HP;
                    a = newA;
                    continue;
                }
            case 4:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.UnitAttackResultData());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    double field_Damage = b.ReadDouble();
                    newA.Damage = field_Damage;
                    a = newA;
                    continue;
                }
            case 5:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.UnitAttackResultData());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    // A list already on the object is appended to rather than replaced. A new list
                    // is created only when the property is null.
                    List<taltalia.abilities.events.AbilityEvent> field_Abilities = newA.Abilities;
                    List<taltalia.abilities.events.AbilityEvent> vals0 = field_Abilities;
                    if (field_Abilities == null)
                    {
                        field_Abilities = new List<taltalia.abilities.events.AbilityEvent>();
                    }
                    // The current field number is saved so that TryReadFieldHeader consumes the
                    // next header only if it repeats field 5. Five consecutive ability entries are
                    // therefore read in one pass of this loop.
                    int num0 = b.FieldNumber;
                    do
                    {
                        List<taltalia.abilities.events.AbilityEvent> vals1 = field_Abilities;
                        SubItemToken root = ProtoReader.StartSubItem(b);
                        // Null is passed so that each element becomes a fresh AbilityEvent instead
                        // of merging into a previous one.
                        taltalia.abilities.events.AbilityEvent item = Read((taltalia.abilities.events.AbilityEvent)null, b);
                        ProtoReader.EndSubItem(root, b);
                        vals1.Add(item);
                    }
                    while (b.TryReadFieldHeader(num0));
                    // vals0 holds the list the property had before. If it is the same reference as
                    // the working list, items were appended in place and no setter call is needed.
                    // If the property was null, the new list differs and is assigned on the next
                    // line.
                    vals0 = ((vals0 == field_Abilities) ? null : field_Abilities);
                    if (vals0 != null) newA.Abilities = field_Abilities;
                    a = newA;
                    continue;
                }
            case 6:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.UnitAttackResultData());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    bool field_Evaded = b.ReadBoolean();
                    newA.Evaded = field_Evaded;
                    a = newA;
                    continue;
                }
            case 7:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.UnitAttackResultData());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    bool field_Crit = b.ReadBoolean();
                    newA.Crit = field_Crit;
                    a = newA;
                    continue;
                }
            }
            // Field numbers this type does not know still create the instance, and their payload
            // is skipped. Unknown data is therefore dropped, not kept.
            newA = ((a != null) ? a : new taltalia.network.data.UnitAttackResultData());
            if (a == null) ProtoReader.NoteObject(newA, b);
            b.SkipField();
            a = newA;
        }

        // Empty input, or input that held only a zero-length sub-item, still yields a new default
        // instance instead of null.
        if (a == null)
        {
            a = new taltalia.network.data.UnitAttackResultData();
            ProtoReader.NoteObject(a, b);
        }
        return a;
    }

    /// <summary>
    /// Unlike the attack result, every field here is written even when it is zero. The message
    /// always carries fields 1 to 4.
    /// </summary>
    private static void Write(taltalia.network.data.RequestUnitAttack a, ProtoWriter b)
    {
        if (a.GetType() != typeof(taltalia.network.data.RequestUnitAttack)) ThrowUnexpectedSubtype(typeof(taltalia.network.data.RequestUnitAttack), a.GetType());
        int field_UnitID = a.UnitID;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        ProtoWriter.WriteInt32(field_UnitID, b);
        int field_TargetID = a.TargetID;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
        ProtoWriter.WriteInt32(field_TargetID, b);
        int field_UnitPosition = a.UnitPosition;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
        // WriteInt32 emits a plain varint, so a negative position such as -1 is sign-extended and
        // takes ten bytes on the wire.
        ProtoWriter.WriteInt32(field_UnitPosition, b);
        taltalia.enums.AttackType field_Type = a.Type;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
        // The enum is mapped to fixed integer codes instead of being cast, so the wire values stay
        // MELEE=0, RANGED=1 and TRAP=2 even if the enum's own numeric values change. For example,
        // TRAP writes 2.
        switch (field_Type)
        {
        case taltalia.enums.AttackType.MELEE:
            {
                ProtoWriter.WriteInt32(0, b);
                break;
            }
        case taltalia.enums.AttackType.RANGED:
            {
                ProtoWriter.WriteInt32(1, b);
                break;
            }
        case taltalia.enums.AttackType.TRAP:
            {
                ProtoWriter.WriteInt32(2, b);
                break;
            }
        default:
            {
                // Any AttackType value outside the three mapped members is reported through
                // ThrowEnumException instead of being written.
                ProtoWriter.ThrowEnumException(b, field_Type);
                break;
            }
        }

    }

    /// <summary>
    /// Reads the attack request with the same merge pattern. Fields missing from the stream keep
    /// their constructor values, even though Write always emits all four.
    /// </summary>
    private static taltalia.network.data.RequestUnitAttack Read(taltalia.network.data.RequestUnitAttack a, ProtoReader b)
    {
        int num;
        while ((num = b.ReadFieldHeader()) > 0)
        {
            taltalia.network.data.RequestUnitAttack newA;
            switch (num)
            {
            case 1:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.RequestUnitAttack());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    int field_UnitID = b.ReadInt32();
                    newA.UnitID = field_UnitID;
                    a = newA;
                    continue;
                }
            case 2:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.RequestUnitAttack());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    int field_TargetID = b.ReadInt32();
                    newA.TargetID = field_TargetID;
                    a = newA;
                    continue;
                }
            case 3:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.RequestUnitAttack());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    int field_UnitPosition = b.ReadInt32();
                    newA.UnitPosition = field_UnitPosition;
                    a = newA;
                    continue;
                }
            case 4:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.RequestUnitAttack());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    taltalia.enums.AttackType field_Type;
                    // This is the inverse of the Write mapping. For example, 1 becomes RANGED,
                    // while 3 or any negative code falls to the default branch.
                    int value = b.ReadInt32();
                    switch (value)
                    {
                    case 0:
                        {
                            field_Type = taltalia.enums.AttackType.MELEE;
                            break;
                        }
                    case 1:
                        {
                            field_Type = taltalia.enums.AttackType.RANGED;
                            break;
                        }
                    case 2:
                        {
                            field_Type = taltalia.enums.AttackType.TRAP;
                            break;
                        }
                    default:
                        {
                            b.ThrowEnumException(typeof(taltalia.enums.AttackType), value);
                            // Gives field_Type a value on this path so it is definitely assigned
                            // before the property is set below.
                            field_Type = default(taltalia.enums.AttackType);
                            break;
                        }
                    }

                    newA.Type = field_Type;
                    a = newA;
                    continue;
                }
            }
            newA = ((a != null) ? a : new taltalia.network.data.RequestUnitAttack());
            if (a == null) ProtoReader.NoteObject(newA, b);
            b.SkipField();
            a = newA;
        }

        if (a == null)
        {
            a = new taltalia.network.data.RequestUnitAttack();
            ProtoReader.NoteObject(a, b);
        }
        return a;
    }

    /// <summary>
    /// Writes a summoned unit with its wallet, abilities, distance and how it appeared. Null
    /// sub-objects, zero distance and the USER_CLICK appear type are omitted.
    /// </summary>
    private static void Write(taltalia.network.data.SummonedUnitData a, ProtoWriter b)
    {
        if (a.GetType() != typeof(taltalia.network.data.SummonedUnitData)) ThrowUnexpectedSubtype(typeof(taltalia.network.data.SummonedUnitData), a.GetType());
        taltalia.model.SharedArenaUnit field_Unit = a.Unit;
        // A null Unit writes no field 1, and Read then leaves the target's Unit untouched.
        if (field_Unit != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, b);
            SubItemToken token = ProtoWriter.StartSubItem(field_Unit, b);
            Write(field_Unit, b);
            ProtoWriter.EndSubItem(token, b);
        }

        // The wallet follows the same rule as the unit: it is written as a nested, length-prefixed
        // field 2 only when it is present.
        taltalia.model.SharedWallet field_Wallet = a.Wallet;
        if (field_Wallet != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, b);
            SubItemToken token0 = ProtoWriter.StartSubItem(field_Wallet, b);
            Write(field_Wallet, b);
            ProtoWriter.EndSubItem(token0, b);
        }

        List<taltalia.abilities.events.AbilityEvent> field_Abilities = a.Abilities;
        if (field_Abilities != null)
        {
            List<taltalia.abilities.events.AbilityEvent> vals = field_Abilities;
            foreach (var obj0 in vals)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, b);
                SubItemToken token1 = ProtoWriter.StartSubItem(obj0, b);
                Write(obj0, b);
                ProtoWriter.EndSubItem(token1, b);
            }
        }

        int field_Distance = a.Distance;
        if (field_Distance != (default(int)))
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
            ProtoWriter.WriteInt32(field_Distance, b);
        }

        taltalia.enums.UnitAppearType field_AppearType = a.AppearType;
        // USER_CLICK is treated as the default and never written. A reader that sees no field 5
        // keeps the constructor's AppearType, so the round trip holds only while that initial
        // value is USER_CLICK.
        if (field_AppearType != taltalia.enums.UnitAppearType.USER_CLICK)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
            // These codes must match the Read mapping: USER_CLICK=0, ABILITY_SUMMON=1, ADMIN=2,
            // CHIP_EFFECT=3. For example, CHIP_EFFECT writes field 5 with value 3.
            switch (field_AppearType)
            {
            case taltalia.enums.UnitAppearType.USER_CLICK:
                {
                    ProtoWriter.WriteInt32(0, b);
                    break;
                }
            case taltalia.enums.UnitAppearType.ABILITY_SUMMON:
                {
                    ProtoWriter.WriteInt32(1, b);
                    break;
                }
            case taltalia.enums.UnitAppearType.ADMIN:
                {
                    ProtoWriter.WriteInt32(2, b);
                    break;
                }
            case taltalia.enums.UnitAppearType.CHIP_EFFECT:
                {
                    ProtoWriter.WriteInt32(3, b);
                    break;
                }
            default:
                {
                    ProtoWriter.ThrowEnumException(b, field_AppearType);
                    break;
                }
            }

        }

    }

    /// <summary>
    /// Rebuilds a summoned unit. Nested unit and wallet messages merge into any objects already
    /// present, and abilities are appended to an existing list.
    /// </summary>
    private static taltalia.network.data.SummonedUnitData Read(taltalia.network.data.SummonedUnitData a, ProtoReader b)
    {
        int num;
        while ((num = b.ReadFieldHeader()) > 0)
        {
            taltalia.network.data.SummonedUnitData newA;
            switch (num)
            {
            case 1:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.SummonedUnitData());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    SubItemToken root = ProtoReader.StartSubItem(b);
                    // The current Unit is passed in, so a second field 1 in the stream merges into
                    // the same object instead of replacing it.
                    taltalia.model.SharedArenaUnit field_Unit = Read(newA.Unit, b);
                    ProtoReader.EndSubItem(root, b);
                    // The reader returns the merged or newly created unit. It is assigned back
                    // only when non-null, so an existing reference is kept.
                    if (field_Unit != null) newA.Unit = field_Unit;
                    a = newA;
                    continue;
                }
            case 2:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.SummonedUnitData());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    SubItemToken token0 = ProtoReader.StartSubItem(b);
                    taltalia.model.SharedWallet field_Wallet = Read(newA.Wallet, b);
                    ProtoReader.EndSubItem(token0, b);
                    if (field_Wallet != null) newA.Wallet = field_Wallet;
                    a = newA;
                    continue;
                }
            case 3:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.SummonedUnitData());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    List<taltalia.abilities.events.AbilityEvent> field_Abilities = newA.Abilities;
                    List<taltalia.abilities.events.AbilityEvent> vals0 = field_Abilities;
                    if (field_Abilities == null)
                    {
                        field_Abilities = new List<taltalia.abilities.events.AbilityEvent>();
                    }
                    // As with attack results, consecutive field 3 entries are read together. Each
                    // becomes a new AbilityEvent added to the list held by the object.
                    int num1 = b.FieldNumber;
                    do
                    {
                        List<taltalia.abilities.events.AbilityEvent> vals1 = field_Abilities;
                        SubItemToken token1 = ProtoReader.StartSubItem(b);
                        taltalia.abilities.events.AbilityEvent item = Read((taltalia.abilities.events.AbilityEvent)null, b);
                        ProtoReader.EndSubItem(token1, b);
                        vals1.Add(item);
                    }
                    while (b.TryReadFieldHeader(num1));
                    // The property is reassigned only if a new list was created because it was
                    // null.
                    vals0 = ((vals0 == field_Abilities) ? null : field_Abilities);
                    if (vals0 != null) newA.Abilities = field_Abilities;
                    a = newA;
                    continue;
                }
            case 4:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.SummonedUnitData());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    int field_Distance = b.ReadInt32();
                    newA.Distance = field_Distance;
                    a = newA;
                    continue;
                }
            case 5:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.SummonedUnitData());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    taltalia.enums.UnitAppearType field_AppearType;
                    // Integer codes map back to UnitAppearType. For example, 2 becomes ADMIN; an
                    // unknown code such as 7 reaches ThrowEnumException.
                    int value = b.ReadInt32();
                    switch (value)
                    {
                    case 0:
                        {
                            field_AppearType = taltalia.enums.UnitAppearType.USER_CLICK;
                            break;
                        }
                    case 1:
                        {
                            field_AppearType = taltalia.enums.UnitAppearType.ABILITY_SUMMON;
                            break;
                        }
                    case 2:
                        {
                            field_AppearType = taltalia.enums.UnitAppearType.ADMIN;
                            break;
                        }
                    case 3:
                        {
                            field_AppearType = taltalia.enums.UnitAppearType.CHIP_EFFECT;
                            break;
                        }
                    default:
                        {
                            b.ThrowEnumException(typeof(taltalia.enums.UnitAppearType), value);
                            field_AppearType = default(taltalia.enums.UnitAppearType);
                            break;
                        }
                    }

                    newA.AppearType = field_AppearType;
                    a = newA;
                    continue;
                }
            }
            newA = ((a != null) ? a : new taltalia.network.data.SummonedUnitData());
            if (a == null) ProtoReader.NoteObject(newA, b);
            b.SkipField();
            a = newA;
        }

        if (a == null)
        {
            a = new taltalia.network.data.SummonedUnitData();
            ProtoReader.NoteObject(a, b);
        }
        return a;
    }

    /// <summary>
    /// Writes a summon request with both fields always present: the summon type as field 1 and the
    /// ID as field 2.
    /// </summary>
    private static void Write(taltalia.network.data.RequestSummon a, ProtoWriter b)
    {
        if (a.GetType() != typeof(taltalia.network.data.RequestSummon)) ThrowUnexpectedSubtype(typeof(taltalia.network.data.RequestSummon), a.GetType());
        taltalia.enums.SummonType field_Type = a.Type;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        // Unit is encoded as 0 and Pet as 1. Any other SummonType value is routed to
        // ThrowEnumException.
        switch (field_Type)
        {
        case taltalia.enums.SummonType.Unit:
            {
                ProtoWriter.WriteInt32(0, b);
                break;
            }
        case taltalia.enums.SummonType.Pet:
            {
                ProtoWriter.WriteInt32(1, b);
                break;
            }
        default:
            {
                ProtoWriter.ThrowEnumException(b, field_Type);
                break;
            }
        }

        // The ID is written even when it is 0, so the receiver always sees field 2.
        int field_ID = a.ID;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
        ProtoWriter.WriteInt32(field_ID, b);
    }

    /// <summary>
    /// Fields are accepted in any order and may repeat; a repeated field overwrites the earlier
    /// value.
    /// </summary>
    private static taltalia.network.data.RequestSummon Read(taltalia.network.data.RequestSummon a, ProtoReader b)
    {
        int num;
        while ((num = b.ReadFieldHeader()) > 0)
        {
            taltalia.network.data.RequestSummon newA;
            switch (num)
            {
            case 1:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.RequestSummon());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    taltalia.enums.SummonType field_Type;
                    // Code 0 maps to Unit and code 1 to Pet. Other codes take the default branch,
                    // which assigns default(SummonType) so the variable is definitely assigned.
                    int value = b.ReadInt32();
                    switch (value)
                    {
                    case 0:
                        {
                            field_Type = taltalia.enums.SummonType.Unit;
                            break;
                        }
                    case 1:
                        {
                            field_Type = taltalia.enums.SummonType.Pet;
                            break;
                        }
                    default:
                        {
                            b.ThrowEnumException(typeof(taltalia.enums.SummonType), value);
                            field_Type = default(taltalia.enums.SummonType);
                            break;
                        }
                    }

                    newA.Type = field_Type;
                    a = newA;
                    continue;
                }
            case 2:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.RequestSummon());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    int field_ID = b.ReadInt32();
                    newA.ID = field_ID;
                    a = newA;
                    continue;
                }
            }
            newA = ((a != null) ? a : new taltalia.network.data.RequestSummon());
            if (a == null) ProtoReader.NoteObject(newA, b);
            b.SkipField();
            a = newA;
        }

        if (a == null)
        {
            a = new taltalia.network.data.RequestSummon();
            ProtoReader.NoteObject(a, b);
        }
        return a;
    }

    /// <summary>
    /// Writes only the reward ID, and only when it is nonzero. A zero reward produces an empty
    /// message.
    /// </summary>
    private static void Write(taltalia.network.data.UseFriendRewardResultData a, ProtoWriter b)
    {
        if (a.GetType() != typeof(taltalia.network.data.UseFriendRewardResultData)) ThrowUnexpectedSubtype(typeof(taltalia.network.data.UseFriendRewardResultData), a.GetType());
        int field_RewardID = a.RewardID;
        if (field_RewardID != (default(int)))
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(field_RewardID, b);
        }

    }

    /// <summary>
    /// An empty message leaves RewardID at its constructor value, which matches the writer's
    /// omission of zero.
    /// </summary>
    private static taltalia.network.data.UseFriendRewardResultData Read(taltalia.network.data.UseFriendRewardResultData a, ProtoReader b)
    {
        int num;
        while ((num = b.ReadFieldHeader()) > 0)
        {
            taltalia.network.data.UseFriendRewardResultData newA;
            switch (num)
            {
            case 1:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.UseFriendRewardResultData());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    int field_RewardID = b.ReadInt32();
                    newA.RewardID = field_RewardID;
                    a = newA;
                    continue;
                }
            }
            newA = ((a != null) ? a : new taltalia.network.data.UseFriendRewardResultData());
            if (a == null) ProtoReader.NoteObject(newA, b);
            b.SkipField();
            a = newA;
        }

        if (a == null)
        {
            a = new taltalia.network.data.UseFriendRewardResultData();
            ProtoReader.NoteObject(a, b);
        }
        return a;
    }

    /// <summary>
    /// Writes each friend ID as its own field 1 varint instead of one packed block. The member is
    /// typed as ICollection&lt;long&gt;, so any collection implementation is iterated the same way.
    /// </summary>
    private static void Write(taltalia.network.data.RequestInviteFriends a, ProtoWriter b)
    {
        if (a.GetType() != typeof(taltalia.network.data.RequestInviteFriends)) ThrowUnexpectedSubtype(typeof(taltalia.network.data.RequestInviteFriends), a.GetType());
        System.Collections.Generic.ICollection<long> field_Friends = a.Friends;
        if (field_Friends != null)
        {
            System.Collections.Generic.ICollection<long> vals = field_Friends;
            foreach (var obj in vals)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
                ProtoWriter.WriteInt64(obj, b);
            }
        }

    }

    /// <summary>
    /// Rebuilds the friend list and accepts both unpacked and packed encodings of field 1.
    /// </summary>
    private static taltalia.network.data.RequestInviteFriends Read(taltalia.network.data.RequestInviteFriends a, ProtoReader b)
    {
        int num;
        while ((num = b.ReadFieldHeader()) > 0)
        {
            taltalia.network.data.RequestInviteFriends newA;
            switch (num)
            {
            case 1:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.RequestInviteFriends());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    System.Collections.Generic.ICollection<long> field_Friends = newA.Friends;
                    System.Collections.Generic.ICollection<long> vals0 = field_Friends;
                    if (field_Friends == null)
                    {
                        // When the object has no collection, a List<long> is created. This
                        // concrete type is what ends up assigned to Friends.
                        field_Friends = new System.Collections.Generic.List<long> ();
                    }
                    // A String wire type on a repeated integer field means the packed form: one
                    // length-delimited block of varints. Any other wire type means single values,
                    // each with its own header.
                    if (b.WireType != WireType.String)
                    {
                        int num0 = b.FieldNumber;
                        do
                        {
                            // For the unpacked form, each header repeating field 1 adds one more
                            // ID. For example, three consecutive field 1 entries add three IDs in
                            // stream order.
                            field_Friends.Add(b.ReadInt64());
                        }
                        while (b.TryReadFieldHeader(num0));
                    }
                    else
                    {
                        SubItemToken token = ProtoReader.StartSubItem(b);
                        // HasSubValue stays true until the packed block's length is used up, so an
                        // empty packed block adds nothing.
                        while (ProtoReader.HasSubValue(WireType.Variant, b))
                        {
                            field_Friends.Add(b.ReadInt64());
                        }

                        ProtoReader.EndSubItem(token, b);
                    }

                    // IDs read into an existing collection stay there. Only a newly created list
                    // is assigned to Friends.
                    vals0 = ((vals0 == field_Friends) ? null : field_Friends);
                    if (vals0 != null) newA.Friends = field_Friends;
                    a = newA;
                    continue;
                }
            }
            newA = ((a != null) ? a : new taltalia.network.data.RequestInviteFriends());
            if (a == null) ProtoReader.NoteObject(newA, b);
            b.SkipField();
            a = newA;
        }

        if (a == null)
        {
            a = new taltalia.network.data.RequestInviteFriends();
            ProtoReader.NoteObject(a, b);
        }
        return a;
    }

    /// <summary>
    /// Writes the gift recipients in the same unpacked repeated-varint form as the invite message.
    /// A null or empty list writes nothing.
    /// </summary>
    private static void Write(taltalia.network.data.RequestSendGifts a, ProtoWriter b)
    {
        if (a.GetType() != typeof(taltalia.network.data.RequestSendGifts)) ThrowUnexpectedSubtype(typeof(taltalia.network.data.RequestSendGifts), a.GetType());
        List<long> field_Friends = a.Friends;
        if (field_Friends != null)
        {
            List<long> vals = field_Friends;
            foreach (var obj in vals)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
                ProtoWriter.WriteInt64(obj, b);
            }
        }

    }

    /// <summary>
    /// Reads gift recipients exactly as the invite reader does, except that the member is a
    /// List&lt;long&gt;.
    /// </summary>
    private static taltalia.network.data.RequestSendGifts Read(taltalia.network.data.RequestSendGifts a, ProtoReader b)
    {
        int num;
        while ((num = b.ReadFieldHeader()) > 0)
        {
            taltalia.network.data.RequestSendGifts newA;
            switch (num)
            {
            case 1:
                {
                    newA = ((a != null) ? a : new taltalia.network.data.RequestSendGifts());
                    if (a == null) ProtoReader.NoteObject(newA, b);
                    List<long> field_Friends = newA.Friends;
                    List<long> vals0 = field_Friends;
                    if (field_Friends == null)
                    {
                        field_Friends = new List<long>();
                    }
                    // Accepting both packed and unpacked forms lets this reader handle peers that
                    // pack repeated integers, even though this class's own writer does not.
                    if (b.WireType != WireType.String)
                    {
                        int num0 = b.FieldNumber;
                        do
                        {
                            field_Friends.Add(b.ReadInt64());
                        }
                        while (b.TryReadFieldHeader(num0));
                    }
                    else
                    {
                        // In the packed branch the whole block is one sub-item, and EndSubItem
                        // checks that reading stopped exactly at its end.
                        SubItemToken token = ProtoReader.StartSubItem(b);
                        while (ProtoReader.HasSubValue(WireType.Variant, b))
                        {
                            field_Friends.Add(b.ReadInt64());
                        }

                        ProtoReader.EndSubItem(token, b);
                    }

                    vals0 = ((vals0 == field_Friends) ? null : field_Friends);
                    if (vals0 != null) newA.Friends = field_Friends;
                    a = newA;
                    continue;
                }
            }
            newA = ((a != null) ? a : new taltalia.network.data.RequestSendGifts());
            if (a == null) ProtoReader.NoteObject(newA, b);
            b.SkipField();
            a = newA;
        }

        if (a == null)
        {
            a = new taltalia.network.data.RequestSendGifts();
            ProtoReader.NoteObject(a, b);
        }
        return a;
    }

    /// <summary>
    /// Writes an auth request: the ID as a 64-bit varint, any friend IDs as repeated field 2, and
    /// SeaDistance as field 3. ID and SeaDistance are written even when zero.
    /// </summary>
    private static void Write(taltalia.network.data.RequestAuth a, ProtoWriter b)
    {
        if (a.GetType() != typeof(taltalia.network.data.RequestAuth)) ThrowUnexpectedSubtype(typeof(taltalia.network.data.RequestAuth), a.GetType());
        long field_ID = a.ID;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
        ProtoWriter.WriteInt64(field_ID, b);
        List<long> field_Friends = a.Friends;
        // Friends are written between the two scalars to keep ascending field-number order. A null
        // list simply leaves out field 2.
        if (field_Friends != null)
        {
            List<long> vals = field_Friends;
            foreach (var obj in vals)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
                ProtoWriter.WriteInt64(obj, b);
            }
        }

        int field_SeaDistance = a.SeaDistance;
        // SeaDistance is always written. As with other int32 varints, a negative value is
        // sign-extended to ten bytes.
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
        ProtoWriter.WriteInt32(field_SeaDistance, b);
    }
}
