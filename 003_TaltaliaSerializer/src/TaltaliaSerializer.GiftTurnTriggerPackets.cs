/*
 * Protobuf-net reader and writer pairs for the chick, gift, turn, trigger and unit-ability network
 * messages, each a static Write or Read overload chosen by its parameter type. Write emits fields
 * in field-number order, skips zero scalars and null lists, and frames each nested object with
 * StartSubItem/EndSubItem around another Write overload. Read loops over field headers, creates
 * its target only when the first field arrives (or at the end for an empty message), skips unknown
 * fields, and merges into an object passed in. Enums travel as fixed integers set by explicit
 * switches, so sender and receiver must keep those tables in step.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

public sealed partial class TaltaliaSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Writes the Chicks list as repeated field 1, one length-delimited sub-message per
    /// SharedChick, in list order. A null list and an empty list both put nothing on the wire, so
    /// the reading side cannot tell them apart.
    /// </summary>
    private static void Write(global::taltalia.network.data.ChickOpenResultData __pbn__obj, ProtoBuf.ProtoWriter __pbn__writer)
    {
        // Exact-type check: an instance of a subclass is refused through ThrowUnexpectedSubtype
        // instead of being written with only the base class's fields. The same check opens every
        // Write in this class.
        if (__pbn__obj.GetType() != typeof(global::taltalia.network.data.ChickOpenResultData))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.network.data.ChickOpenResultData), __pbn__obj.GetType());
        {
            List<global::taltalia.model.SharedChick> scratch = __pbn__obj.Chicks;
            if (scratch != null)
            {
                List<global::taltalia.model.SharedChick> scratch1 = scratch;
                foreach (global::taltalia.model.SharedChick __pbn__i in scratch1)
                {
                    // Every element gets its own header, so three chicks produce three separate
                    // field-1 entries rather than one packed block.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, __pbn__writer);
                    // The token from StartSubItem must be handed back to EndSubItem after the
                    // nested Write; together they close the length-delimited block, so these three
                    // calls have to stay paired and in this order.
                    ProtoBuf.SubItemToken __pbn__token = ProtoBuf.ProtoWriter.StartSubItem(__pbn__i, __pbn__writer);
                    global::TaltaliaSerializer.Write(__pbn__i, __pbn__writer);
                    ProtoBuf.ProtoWriter.EndSubItem(__pbn__token, __pbn__writer);
                }
            }
        }
    }

    /// <summary>
    /// Fills the object passed in, or a new ChickOpenResultData when it is null, from the reader's
    /// current message or sub-message. The loop runs while ReadFieldHeader returns a positive field
    /// number; at the end of the message it returns 0 and the loop stops.
    /// </summary>
    private static taltalia.network.data.ChickOpenResultData Read(taltalia.network.data.ChickOpenResultData __pbn__result, ProtoBuf.ProtoReader __pbn__reader)
    {
        for (int __pbn__fieldNumber; (__pbn__fieldNumber = __pbn__reader.ReadFieldHeader()) > 0;)
        {
            switch (__pbn__fieldNumber)
            {
                // Unknown field numbers are skipped, not rejected, so a sender that adds fields
                // does not break this reader. The object is still created first, so it exists even
                // if only unknown fields arrive.
                default:
                    if (__pbn__result == null)
                    {
                        __pbn__result = new global::taltalia.network.data.ChickOpenResultData();
                        // NoteObject records the newly made instance with the reader right after
                        // construction, before any of its fields are read; every creation point in
                        // this class repeats this pair of calls.
                        ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                    }
                    __pbn__reader.SkipField();
                    continue;
                // Field 1 holds the chick entries; the target object is made lazily here too,
                // since this may be the first field in the message.
                case 1:
                    if (__pbn__result == null)
                    {
                        __pbn__result = new global::taltalia.network.data.ChickOpenResultData();
                        ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                    }
                    {
                        // Starts from the existing Chicks list when there is one, so runs of field
                        // 1 scattered through the message all end up in one list; a new list is
                        // made only when the property is null.
                        var __pbn__val = __pbn__result.Chicks;
                        var __pbn__old_val = __pbn__val;
                        if (__pbn__val == null)
                        {
                            __pbn__val = new List<global::taltalia.model.SharedChick>();
                        }
                        // Remembers the current field number so TryReadFieldHeader below consumes
                        // the next header only when it is another field 1; a different field
                        // number is left for the outer loop.
                        int __pbn__l__fieldNumber = __pbn__reader.FieldNumber;
                        do
                        {
                            List<global::taltalia.model.SharedChick> __pbn__list = __pbn__val;
                            ProtoBuf.SubItemToken __pbn__1st_token = ProtoBuf.ProtoReader.StartSubItem(__pbn__reader);
                            // Each element is read into a fresh SharedChick, because null is
                            // passed in, so consecutive entries never merge into one object.
                            global::taltalia.model.SharedChick __pbn__item = global::TaltaliaSerializer.Read((global::taltalia.model.SharedChick) null, __pbn__reader);
                            ProtoBuf.ProtoReader.EndSubItem(__pbn__1st_token, __pbn__reader);
                            {
                                // Elements are appended in wire order, which matches the order
                                // Write used.
                                __pbn__list.Add(__pbn__item);
                            }
                        } while (__pbn__reader.TryReadFieldHeader(__pbn__l__fieldNumber));
                        {
                            var __pbn__old_obj = (object) __pbn__old_val;
                            var __pbn__new_obj = (object) __pbn__val;
                            // The list is assigned back only when it was created here; an existing
                            // list has already been filled in place. Example: Chicks null, two
                            // entries read, a new list of 2 is assigned; a later field-1 entry
                            // then appends a third to that same list with no reassignment.
                            __pbn__val = (__pbn__old_obj == __pbn__new_obj) ? null : ((List<global::taltalia.model.SharedChick>) __pbn__new_obj);
                        }
                        if (__pbn__val != null)
                        {
                            __pbn__result.Chicks = __pbn__val;
                        }
                    }
                    continue;
                case -1:
                case 0:
                    break;
            }
            break;
        }
        // No field arrived at all, so the object is created here; this keeps Read from ever
        // returning null, even for a zero-length payload.
        if (__pbn__result == null)
        {
            __pbn__result = new global::taltalia.network.data.ChickOpenResultData();
            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
        }
        return __pbn__result;
    }

    /// <summary>
    /// Writes TurnID as field 1 (64-bit varint) and TurnTime as field 2 (32-bit varint), each only
    /// when it is non-zero. A message with TurnID 0 and TurnTime 0 therefore serializes to zero
    /// bytes.
    /// </summary>
    private static void Write(global::taltalia.network.data.GameTurnStartData __pbn__obj, ProtoBuf.ProtoWriter __pbn__writer)
    {
        if (__pbn__obj.GetType() != typeof(global::taltalia.network.data.GameTurnStartData))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.network.data.GameTurnStartData), __pbn__obj.GetType());
        {
            // TurnID
            long __pbn__local_4;
            var __pbn__value = __pbn__local_4 = __pbn__obj.TurnID;
            // Zero counts as the default and is omitted; the reader then leaves the property
            // untouched, so a zero only comes through if the object being filled already holds
            // zero.
            if (__pbn__value != 0L)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, __pbn__writer);
                ProtoBuf.ProtoWriter.WriteInt64(__pbn__value, __pbn__writer);
            }
        }
        {
            // TurnTime
            int __pbn__local_4;
            var __pbn__value = __pbn__local_4 = __pbn__obj.TurnTime;
            // Same rule for TurnTime: 0 is never written, while any other value, negative ones
            // included, is written as a varint.
            if (__pbn__value != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, __pbn__writer);
                ProtoBuf.ProtoWriter.WriteInt32(__pbn__value, __pbn__writer);
            }
        }
    }

    /// <summary>
    /// Reads field 1 into TurnID and field 2 into TurnTime. A field that appears twice ends with
    /// the later value, and a field that is missing leaves the target's current value in place.
    /// </summary>
    private static taltalia.network.data.GameTurnStartData Read(taltalia.network.data.GameTurnStartData __pbn__result, ProtoBuf.ProtoReader __pbn__reader)
    {
        for (int __pbn__fieldNumber; (__pbn__fieldNumber = __pbn__reader.ReadFieldHeader()) > 0;)
        {
            switch (__pbn__fieldNumber)
            {
                default:
                    if (__pbn__result == null)
                    {
                        __pbn__result = new global::taltalia.network.data.GameTurnStartData();
                        ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                    }
                    __pbn__reader.SkipField();
                    continue;
                // Field 1 may come first or last; matching by number means the order on the wire
                // does not matter to this reader.
                case 1:
                    {
                        if (__pbn__result == null)
                        {
                            __pbn__result = new global::taltalia.network.data.GameTurnStartData();
                            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                        }
                        {
                            // TurnID
                            long? __pbn__local_4;
                            {
                                var __pbn__raw = __pbn__reader.ReadInt64();
                                __pbn__local_4 = __pbn__raw;
                            }
                            {
                                // The value goes through a nullable local and straight back to
                                // long; the cast cannot fail, because the local was assigned just
                                // above.
                                var __pbn__val = (long) __pbn__local_4;
                                {
                                    __pbn__result.TurnID = __pbn__val;
                                }
                            }
                        }
                    }
                    continue;
                // Field 2 is TurnTime, read as a 32-bit value; it follows the same lazy-creation
                // and overwrite rules as field 1.
                case 2:
                    {
                        if (__pbn__result == null)
                        {
                            __pbn__result = new global::taltalia.network.data.GameTurnStartData();
                            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                        }
                        {
                            // TurnTime
                            int? __pbn__local_4;
                            {
                                var __pbn__raw = __pbn__reader.ReadInt32();
                                __pbn__local_4 = __pbn__raw;
                            }
                            {
                                var __pbn__val = (int) __pbn__local_4;
                                {
                                    __pbn__result.TurnTime = __pbn__val;
                                }
                            }
                        }
                    }
                    continue;
                case -1:
                case 0:
                    break;
            }
            break;
        }
        // An empty message still yields an object, with both properties at their initial values.
        if (__pbn__result == null)
        {
            __pbn__result = new global::taltalia.network.data.GameTurnStartData();
            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
        }
        return __pbn__result;
    }

    /// <summary>
    /// Same list layout as the chicks message: a non-null Gifts list becomes repeated
    /// length-delimited field 1, one entry per SharedGift, in list order; a null or empty list
    /// writes nothing.
    /// </summary>
    private static void Write(global::taltalia.network.data.GiftsUpdateData __pbn__obj, ProtoBuf.ProtoWriter __pbn__writer)
    {
        if (__pbn__obj.GetType() != typeof(global::taltalia.network.data.GiftsUpdateData))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.network.data.GiftsUpdateData), __pbn__obj.GetType());
        {
            List<global::taltalia.model.SharedGift> scratch = __pbn__obj.Gifts;
            if (scratch != null)
            {
                List<global::taltalia.model.SharedGift> scratch1 = scratch;
                foreach (global::taltalia.model.SharedGift __pbn__i in scratch1)
                {
                    // One header per gift, so the reader's TryReadFieldHeader loop can consume
                    // them back to back.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, __pbn__writer);
                    ProtoBuf.SubItemToken __pbn__token = ProtoBuf.ProtoWriter.StartSubItem(__pbn__i, __pbn__writer);
                    // The SharedGift overload writes the gift's own fields inside the block opened
                    // just above.
                    global::TaltaliaSerializer.Write(__pbn__i, __pbn__writer);
                    ProtoBuf.ProtoWriter.EndSubItem(__pbn__token, __pbn__writer);
                }
            }
        }
    }

    /// <summary>
    /// Mirrors the chicks reader: elements are decoded one at a time with the SharedGift overload
    /// and appended to the existing Gifts list, or to a new list that is then assigned.
    /// </summary>
    private static taltalia.network.data.GiftsUpdateData Read(taltalia.network.data.GiftsUpdateData __pbn__result, ProtoBuf.ProtoReader __pbn__reader)
    {
        for (int __pbn__fieldNumber; (__pbn__fieldNumber = __pbn__reader.ReadFieldHeader()) > 0;)
        {
            switch (__pbn__fieldNumber)
            {
                default:
                    if (__pbn__result == null)
                    {
                        __pbn__result = new global::taltalia.network.data.GiftsUpdateData();
                        ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                    }
                    // Unknown fields are skipped here as well, leaving Gifts as it was.
                    __pbn__reader.SkipField();
                    continue;
                case 1:
                    if (__pbn__result == null)
                    {
                        __pbn__result = new global::taltalia.network.data.GiftsUpdateData();
                        ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                    }
                    {
                        // An existing Gifts list is extended, not replaced; if the caller passes
                        // an object whose list already holds entries, the decoded gifts are added
                        // after them.
                        var __pbn__val = __pbn__result.Gifts;
                        var __pbn__old_val = __pbn__val;
                        if (__pbn__val == null)
                        {
                            __pbn__val = new List<global::taltalia.model.SharedGift>();
                        }
                        // Consecutive field-1 entries are read in one pass of the do-while below;
                        // the loop stops at the first header with another number.
                        int __pbn__l__fieldNumber = __pbn__reader.FieldNumber;
                        do
                        {
                            List<global::taltalia.model.SharedGift> __pbn__list = __pbn__val;
                            ProtoBuf.SubItemToken __pbn__1st_token = ProtoBuf.ProtoReader.StartSubItem(__pbn__reader);
                            // A fresh SharedGift per entry, since null is passed as the existing
                            // value.
                            global::taltalia.model.SharedGift __pbn__item = global::TaltaliaSerializer.Read((global::taltalia.model.SharedGift) null, __pbn__reader);
                            ProtoBuf.ProtoReader.EndSubItem(__pbn__1st_token, __pbn__reader);
                            {
                                __pbn__list.Add(__pbn__item);
                            }
                        } while (__pbn__reader.TryReadFieldHeader(__pbn__l__fieldNumber));
                        {
                            var __pbn__old_obj = (object) __pbn__old_val;
                            var __pbn__new_obj = (object) __pbn__val;
                            // Null here means the list already belonged to the object, so no
                            // assignment is needed; a non-null value is the new list that must be
                            // stored.
                            __pbn__val = (__pbn__old_obj == __pbn__new_obj) ? null : ((List<global::taltalia.model.SharedGift>) __pbn__new_obj);
                        }
                        if (__pbn__val != null)
                        {
                            __pbn__result.Gifts = __pbn__val;
                        }
                    }
                    continue;
                case -1:
                case 0:
                    break;
            }
            break;
        }
        // Zero-length input returns a new GiftsUpdateData with Gifts at its initial value.
        if (__pbn__result == null)
        {
            __pbn__result = new global::taltalia.network.data.GiftsUpdateData();
            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
        }
        return __pbn__result;
    }

    /// <summary>
    /// Writes the nested Item as field 1 when it is not null, then Index as field 2 when it is
    /// non-zero. With Item null and Index 3 only field 2 goes out; with Index 0 the reader cannot
    /// tell it from a missing Index.
    /// </summary>
    private static void Write(global::taltalia.network.data.ReceiveGiftRewardData __pbn__obj, ProtoBuf.ProtoWriter __pbn__writer)
    {
        if (__pbn__obj.GetType() != typeof(global::taltalia.network.data.ReceiveGiftRewardData))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.network.data.ReceiveGiftRewardData), __pbn__obj.GetType());
        {
            // Item
            global::taltalia.model.inventory.SharedInventoryItem scratch = __pbn__obj.Item;
            // A null Item writes nothing, so it produces neither a header nor an empty
            // sub-message.
            if (scratch != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, __pbn__writer);
                // Item is a single embedded message framed the same way as list elements, with one
                // length-delimited block.
                ProtoBuf.SubItemToken __pbn__token = ProtoBuf.ProtoWriter.StartSubItem(scratch, __pbn__writer);
                global::TaltaliaSerializer.Write(scratch, __pbn__writer);
                ProtoBuf.ProtoWriter.EndSubItem(__pbn__token, __pbn__writer);
            }
        }
        {
            // Index
            int __pbn__local_4;
            var __pbn__value = __pbn__local_4 = __pbn__obj.Index;
            // Index 0 is dropped like the other zero-valued integer fields here.
            if (__pbn__value != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, __pbn__writer);
                ProtoBuf.ProtoWriter.WriteInt32(__pbn__value, __pbn__writer);
            }
        }
    }

    /// <summary>
    /// Field 1 is read into the current Item rather than into a new object, so a message that
    /// carries field 1 twice merges both parts into one SharedInventoryItem, which is the protobuf
    /// rule for a repeated singular embedded message.
    /// </summary>
    private static taltalia.network.data.ReceiveGiftRewardData Read(taltalia.network.data.ReceiveGiftRewardData __pbn__result, ProtoBuf.ProtoReader __pbn__reader)
    {
        for (int __pbn__fieldNumber; (__pbn__fieldNumber = __pbn__reader.ReadFieldHeader()) > 0;)
        {
            switch (__pbn__fieldNumber)
            {
                default:
                    if (__pbn__result == null)
                    {
                        __pbn__result = new global::taltalia.network.data.ReceiveGiftRewardData();
                        ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                    }
                    __pbn__reader.SkipField();
                    continue;
                case 1:
                    {
                        if (__pbn__result == null)
                        {
                            __pbn__result = new global::taltalia.network.data.ReceiveGiftRewardData();
                            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                        }
                        {
                            // Item
                            global::taltalia.model.inventory.SharedInventoryItem __pbn__item;
                            {
                                // Passing the existing Item lets the nested Read update that
                                // object; when Item is null the nested Read receives null.
                                var __pbn__existing = __pbn__result.Item;
                                ProtoBuf.SubItemToken __pbn__1st_token = ProtoBuf.ProtoReader.StartSubItem(__pbn__reader);
                                global::taltalia.model.inventory.SharedInventoryItem __pbn__read = global::TaltaliaSerializer.Read(__pbn__existing, __pbn__reader);
                                ProtoBuf.ProtoReader.EndSubItem(__pbn__1st_token, __pbn__reader);
                                var __pbn__val = __pbn__read;
                                __pbn__item = __pbn__val;
                            }
                            {
                                var __pbn__val = __pbn__item;
                                // The property is set only when the nested Read hands back an
                                // object, so a null result never clears an Item that was already
                                // there.
                                if (__pbn__val != null)
                                {
                                    __pbn__result.Item = __pbn__val;
                                }
                            }
                        }
                    }
                    continue;
                // Field 2 sets Index; like the other integers it is overwritten by any later
                // occurrence of the same field.
                case 2:
                    {
                        if (__pbn__result == null)
                        {
                            __pbn__result = new global::taltalia.network.data.ReceiveGiftRewardData();
                            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                        }
                        {
                            // Index
                            int? __pbn__local_4;
                            {
                                var __pbn__raw = __pbn__reader.ReadInt32();
                                __pbn__local_4 = __pbn__raw;
                            }
                            {
                                var __pbn__val = (int) __pbn__local_4;
                                {
                                    __pbn__result.Index = __pbn__val;
                                }
                            }
                        }
                    }
                    continue;
                case -1:
                case 0:
                    break;
            }
            break;
        }
        // With no fields, the new object has Item and Index at their initial values.
        if (__pbn__result == null)
        {
            __pbn__result = new global::taltalia.network.data.ReceiveGiftRewardData();
            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
        }
        return __pbn__result;
    }

    /// <summary>
    /// Same layout as the turn-start message: TurnID as field 1 and TurnTime as field 2, each left
    /// out when zero, so the two messages differ only in their .NET type, not in their bytes.
    /// </summary>
    private static void Write(global::taltalia.network.data.GameTurnTimeoutData __pbn__obj, ProtoBuf.ProtoWriter __pbn__writer)
    {
        if (__pbn__obj.GetType() != typeof(global::taltalia.network.data.GameTurnTimeoutData))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.network.data.GameTurnTimeoutData), __pbn__obj.GetType());
        {
            // TurnID
            long __pbn__local_4;
            var __pbn__value = __pbn__local_4 = __pbn__obj.TurnID;
            // TurnID 0 is omitted; the receiver then sees whatever TurnID its object already held.
            if (__pbn__value != 0L)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, __pbn__writer);
                ProtoBuf.ProtoWriter.WriteInt64(__pbn__value, __pbn__writer);
            }
        }
        {
            // TurnTime
            int __pbn__local_4;
            var __pbn__value = __pbn__local_4 = __pbn__obj.TurnTime;
            if (__pbn__value != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, __pbn__writer);
                ProtoBuf.ProtoWriter.WriteInt32(__pbn__value, __pbn__writer);
            }
        }
    }

    /// <summary>
    /// Decodes the same two fields as the turn-start reader. Since the byte layouts match, the
    /// message type has to be chosen by the caller, not by this method.
    /// </summary>
    private static taltalia.network.data.GameTurnTimeoutData Read(taltalia.network.data.GameTurnTimeoutData __pbn__result, ProtoBuf.ProtoReader __pbn__reader)
    {
        for (int __pbn__fieldNumber; (__pbn__fieldNumber = __pbn__reader.ReadFieldHeader()) > 0;)
        {
            switch (__pbn__fieldNumber)
            {
                default:
                    if (__pbn__result == null)
                    {
                        __pbn__result = new global::taltalia.network.data.GameTurnTimeoutData();
                        ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                    }
                    __pbn__reader.SkipField();
                    continue;
                case 1:
                    {
                        if (__pbn__result == null)
                        {
                            __pbn__result = new global::taltalia.network.data.GameTurnTimeoutData();
                            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                        }
                        {
                            // TurnID
                            long? __pbn__local_4;
                            {
                                // ReadInt64 matches the WriteInt64 used by Write; reading it as a
                                // 32-bit value would lose the high bits of large turn ids.
                                var __pbn__raw = __pbn__reader.ReadInt64();
                                __pbn__local_4 = __pbn__raw;
                            }
                            {
                                var __pbn__val = (long) __pbn__local_4;
                                {
                                    __pbn__result.TurnID = __pbn__val;
                                }
                            }
                        }
                    }
                    continue;
                case 2:
                    {
                        if (__pbn__result == null)
                        {
                            __pbn__result = new global::taltalia.network.data.GameTurnTimeoutData();
                            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                        }
                        {
                            // TurnTime
                            int? __pbn__local_4;
                            {
                                // TurnTime is read as a 32-bit value, matching WriteInt32 on the
                                // writing side.
                                var __pbn__raw = __pbn__reader.ReadInt32();
                                __pbn__local_4 = __pbn__raw;
                            }
                            {
                                var __pbn__val = (int) __pbn__local_4;
                                {
                                    __pbn__result.TurnTime = __pbn__val;
                                }
                            }
                        }
                    }
                    continue;
                case -1:
                case 0:
                    break;
            }
            break;
        }
        // Empty input gives a GameTurnTimeoutData with both properties at their initial values.
        if (__pbn__result == null)
        {
            __pbn__result = new global::taltalia.network.data.GameTurnTimeoutData();
            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
        }
        return __pbn__result;
    }

    /// <summary>
    /// GiftID is always written as field 1, even when it is 0, unlike the zero-skipping integer
    /// fields elsewhere in this class; a request for gift 0 still sends a header and a zero value.
    /// </summary>
    private static void Write(global::taltalia.network.data.RequestReceiveGift __pbn__obj, ProtoBuf.ProtoWriter __pbn__writer)
    {
        if (__pbn__obj.GetType() != typeof(global::taltalia.network.data.RequestReceiveGift))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.network.data.RequestReceiveGift), __pbn__obj.GetType());
        {
            // GiftID
            int __pbn__local_4;
            {
                int __pbn__value;
                __pbn__value = __pbn__local_4 = __pbn__obj.GiftID;
                // There is no zero check before this header, so field 1 is present in every
                // RequestReceiveGift on the wire.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, __pbn__writer);
                ProtoBuf.ProtoWriter.WriteInt32(__pbn__value, __pbn__writer);
            }
        }
    }

    /// <summary>
    /// Reads GiftID from field 1. If the field is absent, for instance from a sender that leaves
    /// out zeros, GiftID stays at the new object's initial value.
    /// </summary>
    private static taltalia.network.data.RequestReceiveGift Read(taltalia.network.data.RequestReceiveGift __pbn__result, ProtoBuf.ProtoReader __pbn__reader)
    {
        for (int __pbn__fieldNumber; (__pbn__fieldNumber = __pbn__reader.ReadFieldHeader()) > 0;)
        {
            switch (__pbn__fieldNumber)
            {
                default:
                    if (__pbn__result == null)
                    {
                        __pbn__result = new global::taltalia.network.data.RequestReceiveGift();
                        ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                    }
                    __pbn__reader.SkipField();
                    continue;
                case 1:
                    {
                        if (__pbn__result == null)
                        {
                            __pbn__result = new global::taltalia.network.data.RequestReceiveGift();
                            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                        }
                        {
                            // GiftID
                            int? __pbn__local_4;
                            {
                                var __pbn__raw = __pbn__reader.ReadInt32();
                                __pbn__local_4 = __pbn__raw;
                            }
                            {
                                var __pbn__val = (int) __pbn__local_4;
                                {
                                    // The last field-1 value wins if the field repeats.
                                    __pbn__result.GiftID = __pbn__val;
                                }
                            }
                        }
                    }
                    continue;
                case -1:
                case 0:
                    break;
            }
            break;
        }
        if (__pbn__result == null)
        {
            __pbn__result = new global::taltalia.network.data.RequestReceiveGift();
            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
        }
        return __pbn__result;
    }

    /// <summary>
    /// Event is always written as field 1, including the member mapped to 0, because the header is
    /// written before the value is chosen. Each AdminTrigger member maps by name to a fixed wire
    /// number from 0 to 7, so the wire values do not depend on the enum's numeric values in C#.
    /// </summary>
    private static void Write(global::taltalia.network.data.RequestTriggerAdmin __pbn__obj, ProtoBuf.ProtoWriter __pbn__writer)
    {
        if (__pbn__obj.GetType() != typeof(global::taltalia.network.data.RequestTriggerAdmin))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.network.data.RequestTriggerAdmin), __pbn__obj.GetType());
        {
            // Event
            global::taltalia.enums.AdminTrigger __pbn__local_4 = __pbn__obj.Event;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, __pbn__writer);
            // Example: JoinArenaWithBot goes out as 4 and AdminSummonUnit as 7; adding a member to
            // the enum also needs a case here and in Read.
            switch (__pbn__local_4)
            {
                case global::taltalia.enums.AdminTrigger.AddAllCollectableItems:
                    ProtoBuf.ProtoWriter.WriteInt32(0, __pbn__writer);
                    break;
                case global::taltalia.enums.AdminTrigger.ClearFriendInviteDelay:
                    ProtoBuf.ProtoWriter.WriteInt32(1, __pbn__writer);
                    break;
                case global::taltalia.enums.AdminTrigger.TwistMainCollection:
                    ProtoBuf.ProtoWriter.WriteInt32(2, __pbn__writer);
                    break;
                case global::taltalia.enums.AdminTrigger.TwistSupportCollection:
                    ProtoBuf.ProtoWriter.WriteInt32(3, __pbn__writer);
                    break;
                case global::taltalia.enums.AdminTrigger.JoinArenaWithBot:
                    ProtoBuf.ProtoWriter.WriteInt32(4, __pbn__writer);
                    break;
                case global::taltalia.enums.AdminTrigger.SummonMyUnitByBot:
                    ProtoBuf.ProtoWriter.WriteInt32(5, __pbn__writer);
                    break;
                case global::taltalia.enums.AdminTrigger.AdminSummonPet:
                    ProtoBuf.ProtoWriter.WriteInt32(6, __pbn__writer);
                    break;
                case global::taltalia.enums.AdminTrigger.AdminSummonUnit:
                    ProtoBuf.ProtoWriter.WriteInt32(7, __pbn__writer);
                    break;
                // A value outside these eight members throws through ThrowEnumException; the field
                // header is already in the output at that point.
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(__pbn__writer, __pbn__local_4);
                    break;
            }
        }
        {
            // SubParam
            int __pbn__local_4;
            // SubParam goes out as field 2 only when it is non-zero; the receiver keeps its own
            // value when it is absent.
            var __pbn__value = __pbn__local_4 = __pbn__obj.SubParam;
            if (__pbn__value != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, __pbn__writer);
                ProtoBuf.ProtoWriter.WriteInt32(__pbn__value, __pbn__writer);
            }
        }
    }

    /// <summary>
    /// Field 1 is decoded through the same 0 to 7 table in reverse, and field 2 fills SubParam.
    /// Unknown field numbers are skipped, but unknown enum numbers are not.
    /// </summary>
    private static taltalia.network.data.RequestTriggerAdmin Read(taltalia.network.data.RequestTriggerAdmin __pbn__result, ProtoBuf.ProtoReader __pbn__reader)
    {
        for (int __pbn__fieldNumber; (__pbn__fieldNumber = __pbn__reader.ReadFieldHeader()) > 0;)
        {
            switch (__pbn__fieldNumber)
            {
                default:
                    if (__pbn__result == null)
                    {
                        __pbn__result = new global::taltalia.network.data.RequestTriggerAdmin();
                        ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                    }
                    __pbn__reader.SkipField();
                    continue;
                case 1:
                    {
                        if (__pbn__result == null)
                        {
                            __pbn__result = new global::taltalia.network.data.RequestTriggerAdmin();
                            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                        }
                        {
                            // Event
                            global::taltalia.enums.AdminTrigger __pbn__local_4 = default(global::taltalia.enums.AdminTrigger);
                            int __pbn__raw = __pbn__reader.ReadInt32();
                            // Example: raw 2 becomes TwistMainCollection and raw 6 becomes
                            // AdminSummonPet, the inverse of the table in Write.
                            switch (__pbn__raw)
                            {
                                case 0:
                                    __pbn__local_4 = global::taltalia.enums.AdminTrigger.AddAllCollectableItems;
                                    break;
                                case 1:
                                    __pbn__local_4 = global::taltalia.enums.AdminTrigger.ClearFriendInviteDelay;
                                    break;
                                case 2:
                                    __pbn__local_4 = global::taltalia.enums.AdminTrigger.TwistMainCollection;
                                    break;
                                case 3:
                                    __pbn__local_4 = global::taltalia.enums.AdminTrigger.TwistSupportCollection;
                                    break;
                                case 4:
                                    __pbn__local_4 = global::taltalia.enums.AdminTrigger.JoinArenaWithBot;
                                    break;
                                case 5:
                                    __pbn__local_4 = global::taltalia.enums.AdminTrigger.SummonMyUnitByBot;
                                    break;
                                case 6:
                                    __pbn__local_4 = global::taltalia.enums.AdminTrigger.AdminSummonPet;
                                    break;
                                case 7:
                                    __pbn__local_4 = global::taltalia.enums.AdminTrigger.AdminSummonUnit;
                                    break;
                                // An unknown wire number throws instead of falling back to a
                                // default member, so a sender using a trigger that this table
                                // lacks makes the whole message fail to read.
                                default:
                                    __pbn__reader.ThrowEnumException(typeof(global::taltalia.enums.AdminTrigger), __pbn__raw);
                                    break;
                            }
                            {
                                var __pbn__val = __pbn__local_4;
                                {
                                    __pbn__result.Event = __pbn__val;
                                }
                            }
                        }
                    }
                    continue;
                case 2:
                    {
                        if (__pbn__result == null)
                        {
                            __pbn__result = new global::taltalia.network.data.RequestTriggerAdmin();
                            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                        }
                        {
                            // SubParam
                            int? __pbn__local_4;
                            {
                                // SubParam is a plain 32-bit value with no range check; any int is
                                // accepted.
                                var __pbn__raw = __pbn__reader.ReadInt32();
                                __pbn__local_4 = __pbn__raw;
                            }
                            {
                                var __pbn__val = (int) __pbn__local_4;
                                {
                                    __pbn__result.SubParam = __pbn__val;
                                }
                            }
                        }
                    }
                    continue;
                case -1:
                case 0:
                    break;
            }
            break;
        }
        if (__pbn__result == null)
        {
            __pbn__result = new global::taltalia.network.data.RequestTriggerAdmin();
            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
        }
        return __pbn__result;
    }

    /// <summary>
    /// Same shape as the admin trigger: Event is always written as field 1 through a table of 15
    /// entries (0 to 14), and SubParam as field 2 when it is non-zero. Example: JoinArenaPool with
    /// SubParam 0 becomes just field 1 with value 1.
    /// </summary>
    private static void Write(global::taltalia.network.data.RequestTrigger __pbn__obj, ProtoBuf.ProtoWriter __pbn__writer)
    {
        if (__pbn__obj.GetType() != typeof(global::taltalia.network.data.RequestTrigger))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.network.data.RequestTrigger), __pbn__obj.GetType());
        {
            // Event
            global::taltalia.enums.TriggerType __pbn__local_4 = __pbn__obj.Event;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, __pbn__writer);
            // The numbers follow the case order, from LeaveArenaPool as 0 to ReadyForArenaGame as
            // 14; changing one side without the other makes the two ends disagree on the trigger.
            switch (__pbn__local_4)
            {
                case global::taltalia.enums.TriggerType.LeaveArenaPool:
                    ProtoBuf.ProtoWriter.WriteInt32(0, __pbn__writer);
                    break;
                case global::taltalia.enums.TriggerType.JoinArenaPool:
                    ProtoBuf.ProtoWriter.WriteInt32(1, __pbn__writer);
                    break;
                case global::taltalia.enums.TriggerType.LeaveGame:
                    ProtoBuf.ProtoWriter.WriteInt32(2, __pbn__writer);
                    break;
                case global::taltalia.enums.TriggerType.OpenChickFacebook:
                    ProtoBuf.ProtoWriter.WriteInt32(3, __pbn__writer);
                    break;
                case global::taltalia.enums.TriggerType.OpenChickInstagramm:
                    ProtoBuf.ProtoWriter.WriteInt32(4, __pbn__writer);
                    break;
                case global::taltalia.enums.TriggerType.OpenChickTwitter:
                    ProtoBuf.ProtoWriter.WriteInt32(5, __pbn__writer);
                    break;
                case global::taltalia.enums.TriggerType.ShowNewlyGifts:
                    ProtoBuf.ProtoWriter.WriteInt32(6, __pbn__writer);
                    break;
                case global::taltalia.enums.TriggerType.TwistCollections:
                    ProtoBuf.ProtoWriter.WriteInt32(7, __pbn__writer);
                    break;
                case global::taltalia.enums.TriggerType.ExchangeMainCollection:
                    ProtoBuf.ProtoWriter.WriteInt32(8, __pbn__writer);
                    break;
                case global::taltalia.enums.TriggerType.ExchangeSupportCollection:
                    ProtoBuf.ProtoWriter.WriteInt32(9, __pbn__writer);
                    break;
                case global::taltalia.enums.TriggerType.ObtainArenaRankReward:
                    ProtoBuf.ProtoWriter.WriteInt32(10, __pbn__writer);
                    break;
                case global::taltalia.enums.TriggerType.ArenaUnitRemoved:
                    ProtoBuf.ProtoWriter.WriteInt32(11, __pbn__writer);
                    break;
                case global::taltalia.enums.TriggerType.GetFriendsSeadistance:
                    ProtoBuf.ProtoWriter.WriteInt32(12, __pbn__writer);
                    break;
                case global::taltalia.enums.TriggerType.UpdateMySeaDistance:
                    ProtoBuf.ProtoWriter.WriteInt32(13, __pbn__writer);
                    break;
                case global::taltalia.enums.TriggerType.ReadyForArenaGame:
                    ProtoBuf.ProtoWriter.WriteInt32(14, __pbn__writer);
                    break;
                // Any TriggerType value without a case here throws after the field-1 header has
                // been written.
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(__pbn__writer, __pbn__local_4);
                    break;
            }
        }
        {
            // SubParam
            int __pbn__local_4;
            // SubParam 0 is omitted, which the reader treats the same as an absent field.
            var __pbn__value = __pbn__local_4 = __pbn__obj.SubParam;
            if (__pbn__value != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, __pbn__writer);
                ProtoBuf.ProtoWriter.WriteInt32(__pbn__value, __pbn__writer);
            }
        }
    }

    /// <summary>
    /// Decodes Event from field 1 through the inverse table and SubParam from field 2; a missing
    /// Event field leaves the property at its initial value rather than throwing.
    /// </summary>
    private static taltalia.network.data.RequestTrigger Read(taltalia.network.data.RequestTrigger __pbn__result, ProtoBuf.ProtoReader __pbn__reader)
    {
        for (int __pbn__fieldNumber; (__pbn__fieldNumber = __pbn__reader.ReadFieldHeader()) > 0;)
        {
            switch (__pbn__fieldNumber)
            {
                default:
                    if (__pbn__result == null)
                    {
                        __pbn__result = new global::taltalia.network.data.RequestTrigger();
                        ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                    }
                    __pbn__reader.SkipField();
                    continue;
                case 1:
                    {
                        if (__pbn__result == null)
                        {
                            __pbn__result = new global::taltalia.network.data.RequestTrigger();
                            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                        }
                        {
                            // Event
                            global::taltalia.enums.TriggerType __pbn__local_4 = default(global::taltalia.enums.TriggerType);
                            int __pbn__raw = __pbn__reader.ReadInt32();
                            // Example: raw 14 becomes ReadyForArenaGame and raw 0 becomes
                            // LeaveArenaPool.
                            switch (__pbn__raw)
                            {
                                case 0:
                                    __pbn__local_4 = global::taltalia.enums.TriggerType.LeaveArenaPool;
                                    break;
                                case 1:
                                    __pbn__local_4 = global::taltalia.enums.TriggerType.JoinArenaPool;
                                    break;
                                case 2:
                                    __pbn__local_4 = global::taltalia.enums.TriggerType.LeaveGame;
                                    break;
                                case 3:
                                    __pbn__local_4 = global::taltalia.enums.TriggerType.OpenChickFacebook;
                                    break;
                                case 4:
                                    __pbn__local_4 = global::taltalia.enums.TriggerType.OpenChickInstagramm;
                                    break;
                                case 5:
                                    __pbn__local_4 = global::taltalia.enums.TriggerType.OpenChickTwitter;
                                    break;
                                case 6:
                                    __pbn__local_4 = global::taltalia.enums.TriggerType.ShowNewlyGifts;
                                    break;
                                case 7:
                                    __pbn__local_4 = global::taltalia.enums.TriggerType.TwistCollections;
                                    break;
                                case 8:
                                    __pbn__local_4 = global::taltalia.enums.TriggerType.ExchangeMainCollection;
                                    break;
                                case 9:
                                    __pbn__local_4 = global::taltalia.enums.TriggerType.ExchangeSupportCollection;
                                    break;
                                case 10:
                                    __pbn__local_4 = global::taltalia.enums.TriggerType.ObtainArenaRankReward;
                                    break;
                                case 11:
                                    __pbn__local_4 = global::taltalia.enums.TriggerType.ArenaUnitRemoved;
                                    break;
                                case 12:
                                    __pbn__local_4 = global::taltalia.enums.TriggerType.GetFriendsSeadistance;
                                    break;
                                case 13:
                                    __pbn__local_4 = global::taltalia.enums.TriggerType.UpdateMySeaDistance;
                                    break;
                                case 14:
                                    __pbn__local_4 = global::taltalia.enums.TriggerType.ReadyForArenaGame;
                                    break;
                                // Raw values outside 0 to 14 throw, so the message cannot be read
                                // at all when a sender uses a newer trigger number.
                                default:
                                    __pbn__reader.ThrowEnumException(typeof(global::taltalia.enums.TriggerType), __pbn__raw);
                                    break;
                            }
                            {
                                var __pbn__val = __pbn__local_4;
                                {
                                    __pbn__result.Event = __pbn__val;
                                }
                            }
                        }
                    }
                    continue;
                case 2:
                    {
                        if (__pbn__result == null)
                        {
                            __pbn__result = new global::taltalia.network.data.RequestTrigger();
                            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                        }
                        {
                            // SubParam
                            int? __pbn__local_4;
                            {
                                var __pbn__raw = __pbn__reader.ReadInt32();
                                __pbn__local_4 = __pbn__raw;
                            }
                            {
                                var __pbn__val = (int) __pbn__local_4;
                                {
                                    __pbn__result.SubParam = __pbn__val;
                                }
                            }
                        }
                    }
                    continue;
                case -1:
                case 0:
                    break;
            }
            break;
        }
        if (__pbn__result == null)
        {
            __pbn__result = new global::taltalia.network.data.RequestTrigger();
            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
        }
        return __pbn__result;
    }

    /// <summary>
    /// Writes UnitID (field 1) and ID (field 2) unconditionally, then each SharedUnitTarget as
    /// repeated field 3 and SubID as field 4 only when non-zero. Example: UnitID 5, ID 0, no
    /// targets, SubID 0 gives fields 1 and 2 only, both present even though ID is zero.
    /// </summary>
    private static void Write(global::taltalia.network.data.RequestUnitAbility __pbn__obj, ProtoBuf.ProtoWriter __pbn__writer)
    {
        if (__pbn__obj.GetType() != typeof(global::taltalia.network.data.RequestUnitAbility))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::taltalia.network.data.RequestUnitAbility), __pbn__obj.GetType());
        {
            // UnitID
            int __pbn__local_4;
            {
                int __pbn__value;
                __pbn__value = __pbn__local_4 = __pbn__obj.UnitID;
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, __pbn__writer);
                ProtoBuf.ProtoWriter.WriteInt32(__pbn__value, __pbn__writer);
            }
        }
        {
            // ID
            int __pbn__local_4;
            {
                int __pbn__value;
                __pbn__value = __pbn__local_4 = __pbn__obj.ID;
                // ID is written even when it is 0, like UnitID above.
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, __pbn__writer);
                ProtoBuf.ProtoWriter.WriteInt32(__pbn__value, __pbn__writer);
            }
        }
        {
            // Targets use the same repeated sub-message layout as the chick and gift lists; a null
            // or empty list writes no field 3 at all.
            List<global::taltalia.model.SharedUnitTarget> scratch = __pbn__obj.Targets;
            if (scratch != null)
            {
                List<global::taltalia.model.SharedUnitTarget> scratch1 = scratch;
                foreach (global::taltalia.model.SharedUnitTarget __pbn__i in scratch1)
                {
                    // One field-3 entry per target, each framed as its own length-delimited block.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, __pbn__writer);
                    ProtoBuf.SubItemToken __pbn__token = ProtoBuf.ProtoWriter.StartSubItem(__pbn__i, __pbn__writer);
                    global::TaltaliaSerializer.Write(__pbn__i, __pbn__writer);
                    ProtoBuf.ProtoWriter.EndSubItem(__pbn__token, __pbn__writer);
                }
            }
        }
        {
            // SubID
            int __pbn__local_4;
            // SubID 0 is left out, so only non-zero sub ids reach the wire.
            var __pbn__value = __pbn__local_4 = __pbn__obj.SubID;
            if (__pbn__value != 0)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, __pbn__writer);
                ProtoBuf.ProtoWriter.WriteInt32(__pbn__value, __pbn__writer);
            }
        }
    }

    /// <summary>
    /// Fields are matched by number, not position, so targets may come before or after the scalar
    /// fields and are still collected into one list; scalars keep the last value seen.
    /// </summary>
    private static taltalia.network.data.RequestUnitAbility Read(taltalia.network.data.RequestUnitAbility __pbn__result, ProtoBuf.ProtoReader __pbn__reader)
    {
        for (int __pbn__fieldNumber; (__pbn__fieldNumber = __pbn__reader.ReadFieldHeader()) > 0;)
        {
            switch (__pbn__fieldNumber)
            {
                default:
                    if (__pbn__result == null)
                    {
                        __pbn__result = new global::taltalia.network.data.RequestUnitAbility();
                        ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                    }
                    __pbn__reader.SkipField();
                    continue;
                case 1:
                    {
                        if (__pbn__result == null)
                        {
                            __pbn__result = new global::taltalia.network.data.RequestUnitAbility();
                            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                        }
                        {
                            // UnitID
                            int? __pbn__local_4;
                            {
                                var __pbn__raw = __pbn__reader.ReadInt32();
                                __pbn__local_4 = __pbn__raw;
                            }
                            {
                                var __pbn__val = (int) __pbn__local_4;
                                {
                                    __pbn__result.UnitID = __pbn__val;
                                }
                            }
                        }
                    }
                    continue;
                case 2:
                    {
                        if (__pbn__result == null)
                        {
                            __pbn__result = new global::taltalia.network.data.RequestUnitAbility();
                            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                        }
                        {
                            // ID
                            int? __pbn__local_4;
                            {
                                var __pbn__raw = __pbn__reader.ReadInt32();
                                __pbn__local_4 = __pbn__raw;
                            }
                            {
                                var __pbn__val = (int) __pbn__local_4;
                                {
                                    __pbn__result.ID = __pbn__val;
                                }
                            }
                        }
                    }
                    continue;
                // Field 3 is the repeated target list; an existing Targets list on the object
                // passed in is extended rather than replaced.
                case 3:
                    {
                        if (__pbn__result == null)
                        {
                            __pbn__result = new global::taltalia.network.data.RequestUnitAbility();
                            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                        }
                        {
                            var __pbn__val = __pbn__result.Targets;
                            var __pbn__old_val = __pbn__val;
                            if (__pbn__val == null)
                            {
                                __pbn__val = new List<global::taltalia.model.SharedUnitTarget>();
                            }
                            // TryReadFieldHeader with this number reads a run of adjacent targets
                            // in one pass; targets separated by other fields re-enter this case
                            // and append to the same list.
                            int __pbn__l__fieldNumber = __pbn__reader.FieldNumber;
                            do
                            {
                                List<global::taltalia.model.SharedUnitTarget> __pbn__list = __pbn__val;
                                ProtoBuf.SubItemToken __pbn__1st_token = ProtoBuf.ProtoReader.StartSubItem(__pbn__reader);
                                // Each target is read into a new SharedUnitTarget, since null is
                                // passed as the existing value.
                                global::taltalia.model.SharedUnitTarget __pbn__item = global::TaltaliaSerializer.Read((global::taltalia.model.SharedUnitTarget) null, __pbn__reader);
                                ProtoBuf.ProtoReader.EndSubItem(__pbn__1st_token, __pbn__reader);
                                {
                                    __pbn__list.Add(__pbn__item);
                                }
                            } while (__pbn__reader.TryReadFieldHeader(__pbn__l__fieldNumber));
                            {
                                var __pbn__old_obj = (object) __pbn__old_val;
                                var __pbn__new_obj = (object) __pbn__val;
                                // Only a list created in this call is assigned to Targets; an
                                // existing one was already filled in place.
                                __pbn__val = (__pbn__old_obj == __pbn__new_obj) ? null : ((List<global::taltalia.model.SharedUnitTarget>) __pbn__new_obj);
                            }
                            if (__pbn__val != null)
                            {
                                __pbn__result.Targets = __pbn__val;
                            }
                        }
                    }
                    continue;
                // Field 4 fills SubID; when it is absent SubID keeps its initial value.
                case 4:
                    {
                        if (__pbn__result == null)
                        {
                            __pbn__result = new global::taltalia.network.data.RequestUnitAbility();
                            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
                        }
                        {
                            // SubID
                            int? __pbn__local_4;
                            {
                                var __pbn__raw = __pbn__reader.ReadInt32();
                                __pbn__local_4 = __pbn__raw;
                            }
                            {
                                var __pbn__val = (int) __pbn__local_4;
                                {
                                    __pbn__result.SubID = __pbn__val;
                                }
                            }
                        }
                    }
                    continue;
                case -1:
                case 0:
                    break;
            }
            break;
        }
        // A zero-length payload still returns a RequestUnitAbility, with every property at its
        // initial value.
        if (__pbn__result == null)
        {
            __pbn__result = new global::taltalia.network.data.RequestUnitAbility();
            ProtoBuf.ProtoReader.NoteObject(__pbn__result, __pbn__reader);
        }
        return __pbn__result;
    }
}
