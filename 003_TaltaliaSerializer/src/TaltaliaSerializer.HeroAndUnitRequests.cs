/*
 * Hand-written protobuf-net serialization for a set of network message types: each type gets a
 * Write overload and a Read overload on this TypeModel partial class. Write emits fields in
 * ascending field-number order and calls the matching Write overload for nested objects, with each
 * nested object wrapped in a length-prefixed sub-item. Read walks field headers until the current
 * sub-item or stream ends, creating the target object only when the first field or the end is
 * reached. Read merges into an object passed in rather than replacing it. Overload resolution on
 * the static argument type picks the right pair for each nested member.
 */
using System;
using System.Collections.Generic;

using global::ProtoBuf;
using global::ProtoBuf.Meta;
public sealed partial class TaltaliaSerializer : TypeModel {
    /// <summary>
    /// Writes one varint field, and only when RewardID is non-zero. For example, RewardID 5 becomes
    /// header byte 0x08 (field 1 shifted left by three, wire type 0) followed by 0x05. RewardID 0
    /// writes nothing, so the payload is empty.
    /// </summary>
    private static void Write(taltalia.network.data.RankRewardObtainData obj, ProtoWriter writer) {
        // Matching is on the exact runtime type, so a derived instance throws here instead of
        // being written silently with only the base fields.
        if(obj.GetType() != typeof (taltalia.network.data.RankRewardObtainData)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (taltalia.network.data.RankRewardObtainData), obj.GetType());
        }
        int _val1 = obj.RewardID;
        // A zero value is left out of the stream. On read the property then keeps whatever the
        // constructor set, so zero only round-trips if that default is also zero.
        if(_val1 != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(_val1, writer);
        }
    }
    /// <summary>
    /// Every Read overload in this file follows the same pattern. A null obj means "create one". A
    /// non-null obj is filled in place, so fields absent from the stream keep their existing
    /// values. The method never returns null, because the final check creates an instance even for
    /// an empty payload.
    /// </summary>
    private static taltalia.network.data.RankRewardObtainData Read(taltalia.network.data.RankRewardObtainData obj, ProtoReader reader) {
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the enclosing sub-item or of the stream, which
        // ends the loop. Fields may arrive in any order and more than once.
        while((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch(fieldNumber) {
                case 1:
                    // The instance is created lazily and registered with the reader through
                    // NoteObject before any value is stored into it. This repeats in every case
                    // branch because any field may be the first one seen.
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RankRewardObtainData()), reader);
                    }
                    int _val1 = reader.ReadInt32();
                    // A repeated scalar field overwrites the earlier value, so the last occurrence
                    // in the stream wins.
                    obj.RewardID = _val1;
                    continue;
                default:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RankRewardObtainData()), reader);
                    }
                    // Unknown field numbers are skipped rather than rejected, so a payload
                    // carrying extra fields still reads. The object is still created first, so a
                    // payload made only of unknown fields yields a non-null instance.
                    reader.SkipField();
                    continue;
            }
        }
        // Reached when the payload had no fields at all, for example RewardID 0 written by the
        // method above. The result is a freshly constructed object rather than null.
        if(obj == null) {
            global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RankRewardObtainData()), reader);
        }
        return obj;
    }
    /// <summary>
    /// Each SentTo entry is written as its own field-1 record holding a length-delimited
    /// SharedFriend. A list of three friends therefore produces three field-1 headers and no
    /// surrounding count.
    /// </summary>
    private static void Write(taltalia.network.data.FriendSentGiftResultData obj, ProtoWriter writer) {
        if(obj.GetType() != typeof (taltalia.network.data.FriendSentGiftResultData)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (taltalia.network.data.FriendSentGiftResultData), obj.GetType());
        }
        System.Collections.Generic.ICollection<taltalia.model.SharedFriend> _val1 = obj.SentTo;
        // A null collection and an empty one both write nothing, so after a round trip the reader
        // cannot tell them apart. The property stays at its constructor value in both cases.
        if(_val1 != null) {
            System.Collections.Generic.ICollection<taltalia.model.SharedFriend> ser1 = _val1;
            foreach (taltalia.model.SharedFriend val1 in ser1) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                // StartSubItem and EndSubItem bracket the nested write so the writer can emit the
                // length prefix that wire type String requires. The token must be passed back to
                // EndSubItem, and the pairs must nest in the order they were opened.
                global::ProtoBuf.SubItemToken _token1 = global::ProtoBuf.ProtoWriter.StartSubItem(val1, writer);
                Write(val1, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(_token1, writer);
            }
        }
    }
    /// <summary>
    /// Repeated field 1 is accumulated into SentTo. When obj already holds a collection, new
    /// friends are appended to it rather than replacing it.
    /// </summary>
    private static taltalia.network.data.FriendSentGiftResultData Read(taltalia.network.data.FriendSentGiftResultData obj, ProtoReader reader) {
        int fieldNumber;
        while((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch(fieldNumber) {
                case 1:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.FriendSentGiftResultData()), reader);
                    }
                    // The original reference is kept only to decide later whether the setter has
                    // to be called.
                    System.Collections.Generic.ICollection<taltalia.model.SharedFriend> oldList1 = obj.SentTo;
                    System.Collections.Generic.ICollection<taltalia.model.SharedFriend> _tmp = obj.SentTo;
                    // A new List is created only when the property is null. Otherwise the existing
                    // collection is reused and its current items are kept.
                    if(_tmp == null) {
                        _tmp = new System.Collections.Generic.List<taltalia.model.SharedFriend>();
                    }
                    // The field number is captured so the loop below keeps consuming entries only
                    // while the next header repeats the same field.
                    int _field = reader.FieldNumber;
                    // The first header has already been consumed by the outer loop, hence
                    // do-while. TryReadFieldHeader consumes the next header only when it matches
                    // _field. Any other header is left for the outer loop, so interleaved runs of
                    // field 1 come back to this case and append to the same collection.
                    do {
                        System.Collections.Generic.ICollection<taltalia.model.SharedFriend> newTmp = _tmp;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // A null seed is passed, so each element is a brand-new SharedFriend
                        // rather than a merge into an earlier one.
                        taltalia.model.SharedFriend val1 = Read((taltalia.model.SharedFriend) null, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        newTmp.Add(val1);
                    } while (reader.TryReadFieldHeader(_field));
                    // The reference comparison means the setter runs only when a new list was
                    // created here. Example: SentTo already held 2 friends and the stream has 3;
                    // the same collection now holds 5, and no assignment happens.
                    System.Collections.Generic.ICollection<taltalia.model.SharedFriend> _tmp2 = ((object) oldList1 == (object) _tmp) ? null : _tmp;
                    if(_tmp2 != null) {
                        obj.SentTo = _tmp2;
                    }
                    continue;
                default:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.FriendSentGiftResultData()), reader);
                    }
                    reader.SkipField();
                    continue;
            }
        }
        if(obj == null) {
            global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.FriendSentGiftResultData()), reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes the optional nested Collections object as length-delimited field 1. A null
    /// Collections writes nothing.
    /// </summary>
    private static void Write(taltalia.network.data.CollectionUpdateData obj, ProtoWriter writer) {
        if(obj.GetType() != typeof (taltalia.network.data.CollectionUpdateData)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (taltalia.network.data.CollectionUpdateData), obj.GetType());
        }
        taltalia.model.collections.SharedCollectionsField _val1 = obj.Collections;
        if(_val1 != null) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken _token1 = global::ProtoBuf.ProtoWriter.StartSubItem(_val1, writer);
            Write(_val1, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(_token1, writer);
        }
    }
    /// <summary>
    /// Field 1 is merged into any existing Collections object instead of replacing it.
    /// </summary>
    private static taltalia.network.data.CollectionUpdateData Read(taltalia.network.data.CollectionUpdateData obj, ProtoReader reader) {
        int fieldNumber;
        while((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch(fieldNumber) {
                case 1:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.CollectionUpdateData()), reader);
                    }
                    // The current value is handed to the nested Read, so repeated occurrences of
                    // field 1 merge into one object in protobuf fashion instead of the last
                    // occurrence winning.
                    taltalia.model.collections.SharedCollectionsField _old1 = obj.Collections;
                    global::ProtoBuf.SubItemToken _token1 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    // The start and end calls must surround the nested Read so the reader confines
                    // it to the sub-item's length. Without them the nested loop would run on into
                    // this message's remaining fields.
                    taltalia.model.collections.SharedCollectionsField _val1 = Read(_old1, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(_token1, reader);
                    // Assignment happens only for a non-null result, so an existing Collections
                    // reference is never cleared by this step.
                    if(_val1 != null) {
                        obj.Collections = _val1;
                    }
                    continue;
                default:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.CollectionUpdateData()), reader);
                    }
                    reader.SkipField();
                    continue;
            }
        }
        if(obj == null) {
            global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.CollectionUpdateData()), reader);
        }
        return obj;
    }
    /// <summary>
    /// Field 1 (ID) is written unconditionally, even when it is zero. Field 2 (Target) is written
    /// only when non-null.
    /// </summary>
    private static void Write(taltalia.network.data.RequestHeroAbilityStop obj, ProtoWriter writer) {
        if(obj.GetType() != typeof (taltalia.network.data.RequestHeroAbilityStop)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (taltalia.network.data.RequestHeroAbilityStop), obj.GetType());
        }
        int _val1 = obj.ID;
        // With no zero check here, ID 0 still costs two bytes (0x08 0x00). A reader therefore
        // always sees the ID field, unlike the optional fields elsewhere in this file.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(_val1, writer);
        taltalia.model.SharedUnitTarget _val2 = obj.Target;
        // A missing Target is simply absent from the stream. Reading it back leaves Target at its
        // constructor value.
        if(_val2 != null) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken _token1 = global::ProtoBuf.ProtoWriter.StartSubItem(_val2, writer);
            Write(_val2, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(_token1, writer);
        }
    }
    /// <summary>
    /// ID is taken directly from field 1, and Target is merged into any existing Target through the
    /// SharedUnitTarget Read overload.
    /// </summary>
    private static taltalia.network.data.RequestHeroAbilityStop Read(taltalia.network.data.RequestHeroAbilityStop obj, ProtoReader reader) {
        int fieldNumber;
        while((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch(fieldNumber) {
                case 1:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestHeroAbilityStop()), reader);
                    }
                    int _val1 = reader.ReadInt32();
                    obj.ID = _val1;
                    continue;
                case 2:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestHeroAbilityStop()), reader);
                    }
                    taltalia.model.SharedUnitTarget _old1 = obj.Target;
                    global::ProtoBuf.SubItemToken _token1 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Passing _old1 makes a second field-2 record refine the same target object
                    // instead of replacing it.
                    taltalia.model.SharedUnitTarget _val2 = Read(_old1, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(_token1, reader);
                    if(_val2 != null) {
                        obj.Target = _val2;
                    }
                    continue;
                default:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestHeroAbilityStop()), reader);
                    }
                    reader.SkipField();
                    continue;
            }
        }
        if(obj == null) {
            global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestHeroAbilityStop()), reader);
        }
        return obj;
    }
    /// <summary>
    /// Emits ID always, then one length-delimited field-2 record per target, then SubID only when
    /// it is non-zero. Targets and SubID are written in field-number order after ID.
    /// </summary>
    private static void Write(taltalia.network.data.RequestHeroAbility obj, ProtoWriter writer) {
        if(obj.GetType() != typeof (taltalia.network.data.RequestHeroAbility)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (taltalia.network.data.RequestHeroAbility), obj.GetType());
        }
        int _val1 = obj.ID;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(_val1, writer);
        System.Collections.Generic.List<taltalia.model.SharedUnitTarget> _val2 = obj.Targets;
        if(_val2 != null) {
            System.Collections.Generic.List<taltalia.model.SharedUnitTarget> ser1 = _val2;
            // The targets are written unpacked, one header per element. Their order in the list is
            // preserved on the wire and restored by Read's appends.
            foreach (taltalia.model.SharedUnitTarget val1 in ser1) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken _token1 = global::ProtoBuf.ProtoWriter.StartSubItem(val1, writer);
                Write(val1, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(_token1, writer);
            }
        }
        // A SubID of 0 is omitted, so reading back leaves SubID at the constructor's value.
        int _val3 = obj.SubID;
        if(_val3 != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(_val3, writer);
        }
    }
    /// <summary>
    /// Reads ID and SubID as scalars where the last occurrence wins. Field-2 records are appended
    /// to Targets.
    /// </summary>
    private static taltalia.network.data.RequestHeroAbility Read(taltalia.network.data.RequestHeroAbility obj, ProtoReader reader) {
        int fieldNumber;
        while((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch(fieldNumber) {
                case 1:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestHeroAbility()), reader);
                    }
                    int _val1 = reader.ReadInt32();
                    obj.ID = _val1;
                    continue;
                case 2:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestHeroAbility()), reader);
                    }
                    System.Collections.Generic.List<taltalia.model.SharedUnitTarget> oldList1 = obj.Targets;
                    // Reusing an existing list means Read appends to whatever targets the
                    // passed-in object already had. It does not clear that list first.
                    System.Collections.Generic.List<taltalia.model.SharedUnitTarget> _tmp = obj.Targets;
                    if(_tmp == null) {
                        _tmp = new System.Collections.Generic.List<taltalia.model.SharedUnitTarget>();
                    }
                    // Consecutive field-2 records are read in one pass. A later non-adjacent run
                    // re-enters this case and appends to the list that is already assigned.
                    int _field = reader.FieldNumber;
                    do {
                        System.Collections.Generic.List<taltalia.model.SharedUnitTarget> newTmp = _tmp;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        taltalia.model.SharedUnitTarget val1 = Read((taltalia.model.SharedUnitTarget) null, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        newTmp.Add(val1);
                    } while (reader.TryReadFieldHeader(_field));
                    // The identity check skips the setter when the existing list was filled in
                    // place. The property is assigned only when the list was created above.
                    System.Collections.Generic.List<taltalia.model.SharedUnitTarget> _tmp2 = ((object) oldList1 == (object) _tmp) ? null : _tmp;
                    if(_tmp2 != null) {
                        obj.Targets = _tmp2;
                    }
                    continue;
                case 3:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestHeroAbility()), reader);
                    }
                    // SubID is overwritten by each occurrence of field 3.
                    int _val2 = reader.ReadInt32();
                    obj.SubID = _val2;
                    continue;
                default:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestHeroAbility()), reader);
                    }
                    reader.SkipField();
                    continue;
            }
        }
        if(obj == null) {
            global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestHeroAbility()), reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes Cells as unpacked varints, one field-1 header per element. Null or empty lists write
    /// nothing.
    /// </summary>
    private static void Write(taltalia.network.data.RequestMarkCellAsTrap obj, ProtoWriter writer) {
        if(obj.GetType() != typeof (taltalia.network.data.RequestMarkCellAsTrap)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (taltalia.network.data.RequestMarkCellAsTrap), obj.GetType());
        }
        System.Collections.Generic.List<int> _val1 = obj.Cells;
        if(_val1 != null) {
            System.Collections.Generic.List<int> ser1 = _val1;
            // Example: Cells [3, 7] becomes 0x08 0x03 0x08 0x07. A negative cell is written by
            // WriteInt32 as a 10-byte varint, as protobuf requires for negative int32.
            foreach (int val1 in ser1) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val1, writer);
            }
        }
    }
    /// <summary>
    /// Accepts both encodings of repeated int field 1, unpacked varints and a single packed block.
    /// Values are appended to any existing Cells list.
    /// </summary>
    private static taltalia.network.data.RequestMarkCellAsTrap Read(taltalia.network.data.RequestMarkCellAsTrap obj, ProtoReader reader) {
        int fieldNumber;
        while((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch(fieldNumber) {
                case 1:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestMarkCellAsTrap()), reader);
                    }
                    System.Collections.Generic.List<int> oldList1 = obj.Cells;
                    System.Collections.Generic.List<int> _tmp = obj.Cells;
                    if(_tmp == null) {
                        _tmp = new System.Collections.Generic.List<int>();
                    }
                    // The wire type of the header that was just read decides the encoding. Plain
                    // varint headers repeat per element, while wire type String marks a packed
                    // block.
                    if(reader.WireType != global::ProtoBuf.WireType.String) {
                        int _field = reader.FieldNumber;
                        // Each iteration reads one varint and then consumes the next header only
                        // if it is field 1 again.
                        do {
                            _tmp.Add(reader.ReadInt32());
                        } while (reader.TryReadFieldHeader(_field));
                    } else { // packed
                        // A packed block is a length-prefixed run of varints with no per-element
                        // headers. Example: 0x0A 0x02 0x03 0x07 yields cells 3 and 7.
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // HasSubValue reports whether bytes remain inside the current packed
                        // block, so this loop stops exactly at the block's length.
                        while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
                            _tmp.Add(reader.ReadInt32());
                        }
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    // As in the other list readers, the setter runs only when a new list was
                    // created. An existing Cells list is filled in place.
                    System.Collections.Generic.List<int> _tmp2 = ((object) oldList1 == (object) _tmp) ? null : _tmp;
                    if(_tmp2 != null) {
                        obj.Cells = _tmp2;
                    }
                    continue;
                default:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestMarkCellAsTrap()), reader);
                    }
                    reader.SkipField();
                    continue;
            }
        }
        if(obj == null) {
            global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestMarkCellAsTrap()), reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes UnitID as field 1 unconditionally. A zero UnitID is therefore still present in the
    /// stream.
    /// </summary>
    private static void Write(taltalia.network.data.RequestUnitEnterTunnel obj, ProtoWriter writer) {
        if(obj.GetType() != typeof (taltalia.network.data.RequestUnitEnterTunnel)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (taltalia.network.data.RequestUnitEnterTunnel), obj.GetType());
        }
        int _val1 = obj.UnitID;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(_val1, writer);
    }
    /// <summary>
    /// Reads UnitID from field 1, with the last occurrence winning. Unknown fields are skipped.
    /// </summary>
    private static taltalia.network.data.RequestUnitEnterTunnel Read(taltalia.network.data.RequestUnitEnterTunnel obj, ProtoReader reader) {
        int fieldNumber;
        while((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch(fieldNumber) {
                case 1:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestUnitEnterTunnel()), reader);
                    }
                    int _val1 = reader.ReadInt32();
                    obj.UnitID = _val1;
                    continue;
                default:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestUnitEnterTunnel()), reader);
                    }
                    reader.SkipField();
                    continue;
            }
        }
        if(obj == null) {
            global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestUnitEnterTunnel()), reader);
        }
        return obj;
    }
    /// <summary>
    /// Same layout as RequestHeroAbility, except that field 3 is Distance: AbilityID always,
    /// Targets as repeated sub-messages, Distance only when non-zero.
    /// </summary>
    private static void Write(taltalia.network.data.RequestUseAbility obj, ProtoWriter writer) {
        if(obj.GetType() != typeof (taltalia.network.data.RequestUseAbility)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (taltalia.network.data.RequestUseAbility), obj.GetType());
        }
        int _val1 = obj.AbilityID;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(_val1, writer);
        // A null Targets list writes nothing, and so does an empty one. A reader cannot tell the
        // two apart.
        System.Collections.Generic.List<taltalia.model.SharedUnitTarget> _val2 = obj.Targets;
        if(_val2 != null) {
            System.Collections.Generic.List<taltalia.model.SharedUnitTarget> ser1 = _val2;
            foreach (taltalia.model.SharedUnitTarget val1 in ser1) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken _token1 = global::ProtoBuf.ProtoWriter.StartSubItem(val1, writer);
                Write(val1, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(_token1, writer);
            }
        }
        // Distance 0 is omitted, so a reader keeps the constructor value for Distance in that
        // case.
        int _val3 = obj.Distance;
        if(_val3 != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(_val3, writer);
        }
    }
    /// <summary>
    /// Reads AbilityID and Distance as last-wins scalars. Every field-2 target is appended to
    /// Targets, including targets already present on a passed-in object.
    /// </summary>
    private static taltalia.network.data.RequestUseAbility Read(taltalia.network.data.RequestUseAbility obj, ProtoReader reader) {
        int fieldNumber;
        while((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch(fieldNumber) {
                case 1:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestUseAbility()), reader);
                    }
                    int _val1 = reader.ReadInt32();
                    obj.AbilityID = _val1;
                    continue;
                case 2:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestUseAbility()), reader);
                    }
                    // The reference is kept so that the setter is skipped when the existing list
                    // is reused.
                    System.Collections.Generic.List<taltalia.model.SharedUnitTarget> oldList1 = obj.Targets;
                    System.Collections.Generic.List<taltalia.model.SharedUnitTarget> _tmp = obj.Targets;
                    if(_tmp == null) {
                        _tmp = new System.Collections.Generic.List<taltalia.model.SharedUnitTarget>();
                    }
                    int _field = reader.FieldNumber;
                    do {
                        System.Collections.Generic.List<taltalia.model.SharedUnitTarget> newTmp = _tmp;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // A fresh SharedUnitTarget is read for each record. Elements are never
                        // merged with each other.
                        taltalia.model.SharedUnitTarget val1 = Read((taltalia.model.SharedUnitTarget) null, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        newTmp.Add(val1);
                    } while (reader.TryReadFieldHeader(_field));
                    System.Collections.Generic.List<taltalia.model.SharedUnitTarget> _tmp2 = ((object) oldList1 == (object) _tmp) ? null : _tmp;
                    if(_tmp2 != null) {
                        obj.Targets = _tmp2;
                    }
                    continue;
                case 3:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestUseAbility()), reader);
                    }
                    int _val2 = reader.ReadInt32();
                    obj.Distance = _val2;
                    continue;
                default:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestUseAbility()), reader);
                    }
                    reader.SkipField();
                    continue;
            }
        }
        if(obj == null) {
            global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestUseAbility()), reader);
        }
        return obj;
    }
    /// <summary>
    /// All four int fields are optional and omitted when zero. An event whose fields are all zero
    /// serializes to an empty payload, which Read turns back into a freshly constructed object.
    /// </summary>
    private static void Write(taltalia.network.data.RequestUnitCustomEvent obj, ProtoWriter writer) {
        if(obj.GetType() != typeof (taltalia.network.data.RequestUnitCustomEvent)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (taltalia.network.data.RequestUnitCustomEvent), obj.GetType());
        }
        int _val1 = obj.UnitID;
        if(_val1 != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(_val1, writer);
        }
        // The fields are written independently. Leaving out TargetID does not affect whether
        // EventID or Param are written.
        int _val2 = obj.TargetID;
        if(_val2 != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(_val2, writer);
        }
        int _val3 = obj.EventID;
        if(_val3 != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(_val3, writer);
        }
        // Negative Param values are legal but cost ten bytes each, because WriteInt32 uses plain
        // varint encoding rather than zigzag.
        int _val4 = obj.Param;
        if(_val4 != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(_val4, writer);
        }
    }
    /// <summary>
    /// Each of the four fields maps to one property, with the last occurrence winning. Properties
    /// whose fields are absent keep their current or constructor values.
    /// </summary>
    private static taltalia.network.data.RequestUnitCustomEvent Read(taltalia.network.data.RequestUnitCustomEvent obj, ProtoReader reader) {
        int fieldNumber;
        while((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch(fieldNumber) {
                case 1:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestUnitCustomEvent()), reader);
                    }
                    int _val1 = reader.ReadInt32();
                    obj.UnitID = _val1;
                    continue;
                case 2:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestUnitCustomEvent()), reader);
                    }
                    int _val2 = reader.ReadInt32();
                    obj.TargetID = _val2;
                    continue;
                case 3:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestUnitCustomEvent()), reader);
                    }
                    int _val3 = reader.ReadInt32();
                    obj.EventID = _val3;
                    continue;
                case 4:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestUnitCustomEvent()), reader);
                    }
                    int _val4 = reader.ReadInt32();
                    obj.Param = _val4;
                    continue;
                default:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestUnitCustomEvent()), reader);
                    }
                    reader.SkipField();
                    continue;
            }
        }
        if(obj == null) {
            global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.RequestUnitCustomEvent()), reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes the nested Tunnel as length-delimited field 1. A null Tunnel writes nothing.
    /// </summary>
    private static void Write(taltalia.network.data.SummonedTunnelData obj, ProtoWriter writer) {
        if(obj.GetType() != typeof (taltalia.network.data.SummonedTunnelData)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (taltalia.network.data.SummonedTunnelData), obj.GetType());
        }
        taltalia.model.SharedTunnel _val1 = obj.Tunnel;
        if(_val1 != null) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken _token1 = global::ProtoBuf.ProtoWriter.StartSubItem(_val1, writer);
            Write(_val1, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(_token1, writer);
        }
    }
    /// <summary>
    /// Field 1 is merged into any existing Tunnel through the SharedTunnel Read overload.
    /// </summary>
    private static taltalia.network.data.SummonedTunnelData Read(taltalia.network.data.SummonedTunnelData obj, ProtoReader reader) {
        int fieldNumber;
        while((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch(fieldNumber) {
                case 1:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.SummonedTunnelData()), reader);
                    }
                    // The existing Tunnel is passed as the merge target, so repeated field-1
                    // records accumulate into one object.
                    taltalia.model.SharedTunnel _old1 = obj.Tunnel;
                    global::ProtoBuf.SubItemToken _token1 = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    taltalia.model.SharedTunnel _val1 = Read(_old1, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(_token1, reader);
                    // Only a non-null result replaces the property, so an existing Tunnel is never
                    // set to null here.
                    if(_val1 != null) {
                        obj.Tunnel = _val1;
                    }
                    continue;
                default:
                    if(obj == null) {
                        global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.SummonedTunnelData()), reader);
                    }
                    reader.SkipField();
                    continue;
            }
        }
        if(obj == null) {
            global::ProtoBuf.ProtoReader.NoteObject((object) (obj = new taltalia.network.data.SummonedTunnelData()), reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes Type as a fixed numeric code, then ID and CarrierID. Each of the three fields is
    /// omitted when it equals its default.
    /// </summary>
    private static void Write(taltalia.network.data.ChestUnitData obj, ProtoWriter writer) {
        if(obj.GetType() != typeof (taltalia.network.data.ChestUnitData)) {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (taltalia.network.data.ChestUnitData), obj.GetType());
        }
        taltalia.enums.ChestUnitEventType _val1 = obj.Type;
        // The comparison is against default(ChestUnitEventType), meaning the enum's zero
        // underlying value. Whatever member has that value is not written, and its field is absent
        // from the stream.
        if(_val1 != default(taltalia.enums.ChestUnitEventType)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            // The wire numbers are fixed per member by this switch rather than taken from the
            // enum's underlying values: PickUp is written as 0, Drop as 1 and Used as 2.
            switch(_val1) {
                case taltalia.enums.ChestUnitEventType.PickUp:
                    global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                case taltalia.enums.ChestUnitEventType.Drop:
                    global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case taltalia.enums.ChestUnitEventType.Used:
                    global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                // Any value outside the three listed members makes ThrowEnumException raise, after
                // the field header has already been written.
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, _val1);
                    break;
            }
        }
        // ID and CarrierID follow the same rule: zero is left out, and any other value is written
        // as a varint.
        int _val2 = obj.ID;
        if(_val2 != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(_val2, writer);
        }
        int _val3 = obj.CarrierID;
        if(_val3 != 0) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(_val3, writer);
        }
    }
}
