/*
 * Converts six arena and update packet types to and from the protocol buffers wire format using
 * protobuf-net's ProtoWriter and ProtoReader. Each type has a Write overload that emits its
 * members as numbered fields in ascending order, skipping default values, and a Read overload that
 * merges fields into a given instance or creates one. Nested objects and list elements are written
 * as length-delimited sub-items, and every such sub-item must be framed by a StartSubItem and
 * EndSubItem pair around the nested Write or Read call. The nested calls resolve to other Write
 * and Read overloads of this partial class, chosen by the argument's static type, so the shared
 * ProtoWriter or ProtoReader cursor moves through the whole object graph in one pass.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class TaltaliaSerializer : TypeModel {

    /// <summary>
    /// Static lookup from a System.Type to an int, shared by every call on every thread. The
    /// readonly modifier fixes only the dictionary reference, not its entries.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<System.Type, int> knownTypes;


    /// <summary>
    /// Emits fields 1 to 8 in order and omits any member at its default (null, false or 0), so an
    /// all-default instance produces an empty body. On reading, an absent field leaves the target's
    /// member as it was, usually the value set by the constructor.
    /// </summary>
    private static void Write(global::taltalia.network.data.ArenaJoinedData obj, ProtoBuf.ProtoWriter writer) {
        // The comparison is on exact type identity, not assignability, so a subclass instance goes
        // to ThrowUnexpectedSubtype instead of being written as the base type.
        if ((object)obj.GetType() != (object)typeof(global::taltalia.network.data.ArenaJoinedData))
            ThrowUnexpectedSubtype(typeof(global::taltalia.network.data.ArenaJoinedData), obj.GetType());
        // One token variable serves every sub-item below, which works only because each
        // StartSubItem is closed by its EndSubItem before the next one opens.
        SubItemToken token;
        global::taltalia.model.SharedArmy army = obj.Army;
        if (army != null) {
            // The order is header, StartSubItem, body, EndSubItem. The length prefix is settled
            // when EndSubItem runs, after the nested Write has produced the army's bytes, so
            // skipping EndSubItem leaves the stream malformed.
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            token = ProtoWriter.StartSubItem(army, writer);
            Write(army, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        bool isNew = obj.IsNew;
        // Only true is ever written. A false value and a missing field look the same on the wire,
        // so the reader keeps its own current IsNew in that case.
        if (isNew) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(isNew, writer);
        }
        int games = obj.Games;
        // A zero count is omitted. For example, Games = 5 writes the field-3 header followed by
        // the varint 5, while Games = 0 writes nothing.
        if (games != 0) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(games, writer);
        }
        int gamesWon = obj.GamesWon;
        if (gamesWon != 0) {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(gamesWon, writer);
        }
        global::taltalia.model.SharedRankedFighter myRank = obj.MyRank;
        if (myRank != null) {
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            // The fighter instance is passed to StartSubItem so the writer can track the object it
            // is entering, the same as for the army above.
            token = ProtoWriter.StartSubItem(myRank, writer);
            Write(myRank, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        System.Collections.Generic.List<global::taltalia.model.SharedRankedFighter> top3 = obj.Top3;
        // Every element gets its own field-6 header, so the list travels as repeated, unpacked
        // records. With three fighters that makes three field-6 sub-items in list order. A null
        // list and an empty list both write nothing and cannot be told apart.
        if (top3 != null)
            using (System.Collections.Generic.List<global::taltalia.model.SharedRankedFighter>.Enumerator enumerator = top3.GetEnumerator())
                while (enumerator.MoveNext()) {
                    global::taltalia.model.SharedRankedFighter fighter = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                    token = ProtoWriter.StartSubItem(fighter, writer);
                    Write(fighter, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
        bool canUseRankReward = obj.CanUseRankReward;
        // As with IsNew, a false value is left off the wire entirely.
        if (canUseRankReward) {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(canUseRankReward, writer);
        }
        int rankRewardId = obj.RankRewardID;
        // A reward id of 0 is treated as unset and omitted, so 0 can never be sent as a real id.
        if (rankRewardId != 0) {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoWriter.WriteInt32(rankRewardId, writer);
        }
    }

    /// <summary>
    /// Reads fields until the current message or sub-item ends and merges them into obj. If obj is
    /// null, the instance is created on the first field or, when there are no fields, at the end,
    /// so the method never returns null. Fields may arrive in any order, and when a scalar field
    /// repeats, the last value wins.
    /// </summary>
    private static global::taltalia.network.data.ArenaJoinedData Read(global::taltalia.network.data.ArenaJoinedData obj, ProtoBuf.ProtoReader reader) {
        int field;
        SubItemToken token;
        // ReadFieldHeader returns 0 at the end of input or at the boundary set by the enclosing
        // StartSubItem, and that ends the loop.
        while ((field = reader.ReadFieldHeader()) > 0) {
            global::taltalia.model.SharedArmy army;
            switch (field) {
                case 1: {
                        // Every branch creates the instance lazily in the same way, so the object
                        // exists whichever field comes first. NoteObject registers it with the
                        // reader before any nested object is read into it.
                        if (obj == null) {
                            global::taltalia.network.data.ArenaJoinedData created = new global::taltalia.network.data.ArenaJoinedData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // The current Army is passed in, so an incoming army merges into the
                        // existing nested object rather than replacing it. If the same field
                        // appears twice, the second occurrence merges into the result of the
                        // first.
                        global::taltalia.model.SharedArmy existing = obj.Army;
                        token = ProtoReader.StartSubItem(reader);
                        global::taltalia.model.SharedArmy value = Read(existing, reader);
                        ProtoReader.EndSubItem(token, reader);
                        army = value;
                        // The property is assigned only when the nested Read produced an object,
                        // so a non-null Army is never reset to null from here.
                        if (army != null) {
                            obj.Army = army;
                        }
                        break;
                    }
                case 2: {
                        if (obj == null) {
                            global::taltalia.network.data.ArenaJoinedData created = new global::taltalia.network.data.ArenaJoinedData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // The bool is taken from the wire as is, so an explicit false sent by
                        // another encoder still overwrites a true already on the object.
                        bool isNew = reader.ReadBoolean();
                        obj.IsNew = isNew;
                        break;
                    }
                case 3: {
                        if (obj == null) {
                            global::taltalia.network.data.ArenaJoinedData created = new global::taltalia.network.data.ArenaJoinedData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        int games = reader.ReadInt32();
                        obj.Games = games;
                        break;
                    }
                case 4: {
                        if (obj == null) {
                            global::taltalia.network.data.ArenaJoinedData created = new global::taltalia.network.data.ArenaJoinedData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        int gamesWon = reader.ReadInt32();
                        obj.GamesWon = gamesWon;
                        break;
                    }
                case 5: {
                        if (obj == null) {
                            global::taltalia.network.data.ArenaJoinedData created = new global::taltalia.network.data.ArenaJoinedData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        global::taltalia.model.SharedRankedFighter existing = obj.MyRank;
                        token = ProtoReader.StartSubItem(reader);
                        // Same merge rule as the army: the existing MyRank is the starting point,
                        // and it is replaced only by a non-null result.
                        global::taltalia.model.SharedRankedFighter value = Read(existing, reader);
                        ProtoReader.EndSubItem(token, reader);
                        global::taltalia.model.SharedRankedFighter myRank = value;
                        if (myRank != null) {
                            obj.MyRank = myRank;
                        }
                        break;
                    }
                case 6: {
                        if (obj == null) {
                            global::taltalia.network.data.ArenaJoinedData created = new global::taltalia.network.data.ArenaJoinedData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // An existing Top3 list is reused and appended to, not cleared. A new list
                        // is built only when the property is null.
                        System.Collections.Generic.List<global::taltalia.model.SharedRankedFighter> list = obj.Top3;
                        System.Collections.Generic.List<global::taltalia.model.SharedRankedFighter> replacement = list;
                        if (list == null) {
                            list = new System.Collections.Generic.List<global::taltalia.model.SharedRankedFighter>();
                        }
                        // The field number is captured so the do-while below consumes a whole run
                        // of adjacent field-6 records at once. TryReadFieldHeader advances only
                        // when the next header carries the same number and otherwise leaves that
                        // header for the outer loop.
                        int fieldNumber = reader.FieldNumber;
                        do {
                            System.Collections.Generic.List<global::taltalia.model.SharedRankedFighter> target = list;
                            token = ProtoReader.StartSubItem(reader);
                            // Each element is read from a null starting value, so it is always a
                            // fresh instance and never merges into a fighter already in the list.
                            global::taltalia.model.SharedRankedFighter item = Read((global::taltalia.model.SharedRankedFighter)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            target.Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // If the list is the object's own, it has already been filled in place and
                        // the property is not set again. Example: Top3 null and three records on
                        // the wire gives a new list of 3, which is assigned. Top3 holding 2
                        // fighters gives the same list grown to 5, with no assignment.
                        replacement = (object)replacement == (object)list ? null : list;
                        if (replacement != null) {
                            obj.Top3 = replacement;
                        }
                        break;
                    }
                case 7: {
                        if (obj == null) {
                            global::taltalia.network.data.ArenaJoinedData created = new global::taltalia.network.data.ArenaJoinedData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        bool canUseRankReward = reader.ReadBoolean();
                        obj.CanUseRankReward = canUseRankReward;
                        break;
                    }
                case 8: {
                        if (obj == null) {
                            global::taltalia.network.data.ArenaJoinedData created = new global::taltalia.network.data.ArenaJoinedData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        int rankRewardId = reader.ReadInt32();
                        obj.RankRewardID = rankRewardId;
                        break;
                    }
                // Unrecognised field numbers are skipped with SkipField, which honours the field's
                // wire type. Messages carrying extra fields therefore still read correctly, and
                // those fields are dropped.
                default: {
                        if (obj == null) {
                            global::taltalia.network.data.ArenaJoinedData created = new global::taltalia.network.data.ArenaJoinedData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        reader.SkipField();
                        break;
                    }
            }
        }
        // Reached when the message had no fields at all and no instance was supplied. An empty
        // payload still yields a new default object.
        if (obj == null) {
            global::taltalia.network.data.ArenaJoinedData created = new global::taltalia.network.data.ArenaJoinedData();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }

    /// <summary>
    /// Writes the item list as repeated field-1 sub-items, then ItemID as field 2 unless it is 0.
    /// The exact-type check at the start applies here as in the other Write overloads.
    /// </summary>
    private static void Write(global::taltalia.network.data.CollectionExchangedData obj, ProtoBuf.ProtoWriter writer) {
        if ((object)obj.GetType() != (object)typeof(global::taltalia.network.data.CollectionExchangedData))
            ThrowUnexpectedSubtype(typeof(global::taltalia.network.data.CollectionExchangedData), obj.GetType());
        SubItemToken token;
        // A null list writes nothing. Otherwise there is one header and one length-delimited
        // sub-item per element, in list order.
        System.Collections.Generic.List<global::taltalia.model.inventory.SharedInventoryItem> items = obj.Items;
        if (items != null)
            using (System.Collections.Generic.List<global::taltalia.model.inventory.SharedInventoryItem>.Enumerator enumerator = items.GetEnumerator())
                while (enumerator.MoveNext()) {
                    global::taltalia.model.inventory.SharedInventoryItem item = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    token = ProtoWriter.StartSubItem(item, writer);
                    Write(item, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
        int itemId = obj.ItemID;
        if (itemId != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteInt32(itemId, writer);
        }
    }

    /// <summary>
    /// Merges field 1 into the Items list and field 2 into ItemID, skips any other field, and
    /// always returns an instance.
    /// </summary>
    private static global::taltalia.network.data.CollectionExchangedData Read(global::taltalia.network.data.CollectionExchangedData obj, ProtoBuf.ProtoReader reader) {
        int field;
        SubItemToken token;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1: {
                        if (obj == null) {
                            global::taltalia.network.data.CollectionExchangedData created = new global::taltalia.network.data.CollectionExchangedData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // Items is reused and appended to when present. Example: two field-1
                        // records read into an object whose Items is null create a new list of 2
                        // and assign it, while an existing list of 4 grows to 6 in place.
                        System.Collections.Generic.List<global::taltalia.model.inventory.SharedInventoryItem> list = obj.Items;
                        System.Collections.Generic.List<global::taltalia.model.inventory.SharedInventoryItem> replacement = list;
                        if (list == null) {
                            list = new System.Collections.Generic.List<global::taltalia.model.inventory.SharedInventoryItem>();
                        }
                        int fieldNumber = reader.FieldNumber;
                        do {
                            System.Collections.Generic.List<global::taltalia.model.inventory.SharedInventoryItem> target = list;
                            token = ProtoReader.StartSubItem(reader);
                            // Each inventory item starts from null, so it is built fresh by its
                            // own Read overload.
                            global::taltalia.model.inventory.SharedInventoryItem item = Read((global::taltalia.model.inventory.SharedInventoryItem)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            target.Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // The property is set only when the list was newly created in this branch.
                        replacement = (object)replacement == (object)list ? null : list;
                        if (replacement != null) {
                            obj.Items = replacement;
                        }
                        break;
                    }
                case 2: {
                        if (obj == null) {
                            global::taltalia.network.data.CollectionExchangedData created = new global::taltalia.network.data.CollectionExchangedData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // A missing field 2 leaves ItemID untouched, and the writer omits 0, so a
                        // zero id is never sent explicitly.
                        int itemId = reader.ReadInt32();
                        obj.ItemID = itemId;
                        break;
                    }
                default: {
                        if (obj == null) {
                            global::taltalia.network.data.CollectionExchangedData created = new global::taltalia.network.data.CollectionExchangedData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        reader.SkipField();
                        break;
                    }
            }
        }
        if (obj == null) {
            global::taltalia.network.data.CollectionExchangedData created = new global::taltalia.network.data.CollectionExchangedData();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }

    /// <summary>
    /// Writes FriendRewardIds unpacked, with one field-1 varint per entry. For example, [4, 9]
    /// becomes two field-1 headers carrying 4 and 9. A null or empty list writes nothing.
    /// </summary>
    private static void Write(global::taltalia.network.data.ContentData obj, ProtoBuf.ProtoWriter writer) {
        if ((object)obj.GetType() != (object)typeof(global::taltalia.network.data.ContentData))
            ThrowUnexpectedSubtype(typeof(global::taltalia.network.data.ContentData), obj.GetType());
        System.Collections.Generic.List<int> friendRewardIds = obj.FriendRewardIds;
        if (friendRewardIds != null)
            using (System.Collections.Generic.List<int>.Enumerator enumerator = friendRewardIds.GetEnumerator())
                while (enumerator.MoveNext()) {
                    int rewardId = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(rewardId, writer);
                }
    }

    /// <summary>
    /// Reads field 1 in either the unpacked or the packed encoding, appending to FriendRewardIds,
    /// and skips every other field.
    /// </summary>
    private static global::taltalia.network.data.ContentData Read(global::taltalia.network.data.ContentData obj, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1: {
                        if (obj == null) {
                            global::taltalia.network.data.ContentData created = new global::taltalia.network.data.ContentData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // The existing list is reused and appended to, so ids already present are
                        // kept ahead of those read now.
                        System.Collections.Generic.List<int> list = obj.FriendRewardIds;
                        System.Collections.Generic.List<int> replacement = list;
                        if (list == null)
                            list = new System.Collections.Generic.List<int>();
                        // A length-delimited wire type means a packed block of varints. Any other
                        // wire type means individual records, and each of those is read as one
                        // Int32.
                        if (reader.WireType != WireType.String) {
                            // The loop runs at least once for the header the outer loop already
                            // read, then keeps going while the next header is also field 1.
                            int fieldNumber = reader.FieldNumber;
                            do
                                list.Add(reader.ReadInt32()); while (reader.TryReadFieldHeader(fieldNumber));
                        } else {
                            // The packed block is framed as a sub-item. HasSubValue reports
                            // whether varints remain before its end, so a block holding three
                            // varints adds exactly three ids.
                            SubItemToken packedToken = ProtoReader.StartSubItem(reader);
                            while (ProtoReader.HasSubValue(WireType.Variant, reader))
                                list.Add(reader.ReadInt32());
                            ProtoReader.EndSubItem(packedToken, reader);
                        }
                        // Same assignment rule as the other lists: only a newly created list is
                        // stored back on the object.
                        replacement = (object)replacement == (object)list ? null : list;
                        if (replacement != null) {
                            obj.FriendRewardIds = replacement;
                        }
                        break;
                    }
                default: {
                        if (obj == null) {
                            global::taltalia.network.data.ContentData created = new global::taltalia.network.data.ContentData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        reader.SkipField();
                        break;
                    }
            }
        }
        if (obj == null) {
            global::taltalia.network.data.ContentData created = new global::taltalia.network.data.ContentData();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }

    /// <summary>
    /// Writes each UnitStatus in Affected as a field-1 sub-item, in list order. A null or empty
    /// list produces an empty body.
    /// </summary>
    private static void Write(global::taltalia.network.data.GameAbilityUpdateData obj, ProtoBuf.ProtoWriter writer) {
        if ((object)obj.GetType() != (object)typeof(global::taltalia.network.data.GameAbilityUpdateData))
            ThrowUnexpectedSubtype(typeof(global::taltalia.network.data.GameAbilityUpdateData), obj.GetType());
        SubItemToken token;
        System.Collections.Generic.List<global::taltalia.abilities.UnitStatus> affected = obj.Affected;
        if (affected != null)
            using (System.Collections.Generic.List<global::taltalia.abilities.UnitStatus>.Enumerator enumerator = affected.GetEnumerator())
                while (enumerator.MoveNext()) {
                    global::taltalia.abilities.UnitStatus status = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    // Each status instance goes to StartSubItem before its own Write overload
                    // fills the sub-item.
                    token = ProtoWriter.StartSubItem(status, writer);
                    Write(status, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
    }

    /// <summary>
    /// Collects field 1 into the Affected list and skips every other field. Like the other readers,
    /// it never returns null.
    /// </summary>
    private static global::taltalia.network.data.GameAbilityUpdateData Read(global::taltalia.network.data.GameAbilityUpdateData obj, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1: {
                        if (obj == null) {
                            global::taltalia.network.data.GameAbilityUpdateData created = new global::taltalia.network.data.GameAbilityUpdateData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // Existing Affected entries are kept and new statuses are appended after
                        // them.
                        System.Collections.Generic.List<global::taltalia.abilities.UnitStatus> list = obj.Affected;
                        System.Collections.Generic.List<global::taltalia.abilities.UnitStatus> replacement = list;
                        if (list == null) {
                            list = new System.Collections.Generic.List<global::taltalia.abilities.UnitStatus>();
                        }
                        int fieldNumber = reader.FieldNumber;
                        do {
                            System.Collections.Generic.List<global::taltalia.abilities.UnitStatus> target = list;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // A null starting value makes every status a new object, built by the
                            // UnitStatus Read overload.
                            global::taltalia.abilities.UnitStatus item = Read((global::taltalia.abilities.UnitStatus)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            target.Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // Example: with Affected null and two records on the wire, a new 2-element
                        // list is assigned. With an existing list, it is grown in place and left
                        // assigned.
                        replacement = (object)replacement == (object)list ? null : list;
                        if (replacement != null) {
                            obj.Affected = replacement;
                        }
                        break;
                    }
                default: {
                        if (obj == null) {
                            global::taltalia.network.data.GameAbilityUpdateData created = new global::taltalia.network.data.GameAbilityUpdateData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        reader.SkipField();
                        break;
                    }
            }
        }
        if (obj == null) {
            global::taltalia.network.data.GameAbilityUpdateData created = new global::taltalia.network.data.GameAbilityUpdateData();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }

    /// <summary>
    /// Writes Method as field 1 unless it is 0, then one field-2 sub-item per entry of Results. The
    /// entries follow the dictionary's enumeration order, which carries no meaning on the wire.
    /// </summary>
    private static void Write(global::taltalia.network.data.FriendSeaDistanceUpdateData obj, ProtoBuf.ProtoWriter writer) {
        if ((object)obj.GetType() != (object)typeof(global::taltalia.network.data.FriendSeaDistanceUpdateData))
            ThrowUnexpectedSubtype(typeof(global::taltalia.network.data.FriendSeaDistanceUpdateData), obj.GetType());
        SubItemToken token;
        // The byte goes out as a varint through WriteByte, and the Read side takes it back with
        // ReadByte. A 0 method is never written, so on reading it leaves the current value.
        byte method = obj.Method;
        if (method != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteByte(method, writer);
        }
        System.Collections.Generic.Dictionary<long, int> results = obj.Results;
        if (results != null)
            using (System.Collections.Generic.Dictionary<long, int>.Enumerator enumerator = results.GetEnumerator())
                while (enumerator.MoveNext()) {
                    System.Collections.Generic.KeyValuePair<long, int> entry = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    // Null is passed as the instance because a KeyValuePair is a struct with no
                    // reference identity to track. The pair's own Write overload fills the
                    // sub-item.
                    token = ProtoWriter.StartSubItem(null, writer);
                    Write(entry, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
    }

    /// <summary>
    /// Reads Method and merges Results entries into the existing dictionary or a new one, skipping
    /// any other field. An empty message yields a new default object.
    /// </summary>
    private static global::taltalia.network.data.FriendSeaDistanceUpdateData Read(global::taltalia.network.data.FriendSeaDistanceUpdateData obj, ProtoBuf.ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1: {
                        if (obj == null) {
                            global::taltalia.network.data.FriendSeaDistanceUpdateData created = new global::taltalia.network.data.FriendSeaDistanceUpdateData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        byte method = reader.ReadByte();
                        obj.Method = method;
                        break;
                    }
                case 2: {
                        if (obj == null) {
                            global::taltalia.network.data.FriendSeaDistanceUpdateData created = new global::taltalia.network.data.FriendSeaDistanceUpdateData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // Results is reused when present, so entries already held stay alongside
                        // those read now.
                        System.Collections.Generic.Dictionary<long, int> dictionary = obj.Results;
                        System.Collections.Generic.Dictionary<long, int> replacement = dictionary;
                        if (dictionary == null)
                            dictionary = new System.Collections.Generic.Dictionary<long, int>();
                        // Consecutive field-2 records are consumed in this one do-while, each as a
                        // separate key/value sub-item.
                        int fieldNumber = reader.FieldNumber;
                        do {
                            System.Collections.Generic.Dictionary<long, int> target = dictionary;
                            System.Collections.Generic.KeyValuePair<long, int> empty;
                            // A default pair is the starting value. Because KeyValuePair is
                            // immutable, the Read overload returns a new pair rather than changing
                            // this one.
                            empty = default(System.Collections.Generic.KeyValuePair<long, int>);
                            System.Collections.Generic.KeyValuePair<long, int> existing = empty;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            System.Collections.Generic.KeyValuePair<long, int> entry = Read(existing, reader);
                            // After the sub-item is closed, the pair is added through
                            // ICollection<KeyValuePair>.Add. For Dictionary this throws
                            // ArgumentException when the key already exists, whether it appeared
                            // earlier on the wire or was already in the merged dictionary.
                            ProtoReader.EndSubItem(token, reader);
                            ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<long, int>>)target).Add(entry);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // The dictionary is assigned back only when it was created in this branch,
                        // using the same identity check as the list fields.
                        replacement = (object)replacement == (object)dictionary ? null : dictionary;
                        if (replacement != null) {
                            obj.Results = replacement;
                        }
                        break;
                    }
                default: {
                        if (obj == null) {
                            global::taltalia.network.data.FriendSeaDistanceUpdateData created = new global::taltalia.network.data.FriendSeaDistanceUpdateData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        reader.SkipField();
                        break;
                    }
            }
        }
        if (obj == null) {
            global::taltalia.network.data.FriendSeaDistanceUpdateData created = new global::taltalia.network.data.FriendSeaDistanceUpdateData();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }

    /// <summary>
    /// Writes fields 1 to 7: the two SharedArmy members, the two RequestJoinArena members, the
    /// Cells and Units lists as repeated sub-items, and TimeOutTime. Null members, empty lists and
    /// a zero time are omitted.
    /// </summary>
    private static void Write(global::taltalia.network.data.GameAwaitData obj, ProtoBuf.ProtoWriter writer) {
        if ((object)obj.GetType() != (object)typeof(global::taltalia.network.data.GameAwaitData))
            ThrowUnexpectedSubtype(typeof(global::taltalia.network.data.GameAwaitData), obj.GetType());
        SubItemToken token;
        global::taltalia.model.SharedArmy player1 = obj.Player1;
        if (player1 != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            // The two armies use the same SharedArmy Write overload and differ only in field
            // number, 1 versus 3. Swapping the numbers would swap the players on the receiving
            // side.
            token = ProtoWriter.StartSubItem(player1, writer);
            Write(player1, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        global::taltalia.network.data.RequestJoinArena player1Data = obj.Player1Data;
        if (player1Data != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            // The request data sub-items are fields 2 and 4, each written through the
            // RequestJoinArena Write overload.
            token = ProtoWriter.StartSubItem(player1Data, writer);
            Write(player1Data, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        global::taltalia.model.SharedArmy player2 = obj.Player2;
        if (player2 != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            token = ProtoWriter.StartSubItem(player2, writer);
            Write(player2, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        global::taltalia.network.data.RequestJoinArena player2Data = obj.Player2Data;
        if (player2Data != null) {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            token = ProtoWriter.StartSubItem(player2Data, writer);
            Write(player2Data, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        // Each cell becomes its own field-5 sub-item, so a grid of 20 cells adds 20 records in
        // list order.
        System.Collections.Generic.List<global::taltalia.field.BeardmanFieldCell> cells = obj.Cells;
        if (cells != null)
            using (System.Collections.Generic.List<global::taltalia.field.BeardmanFieldCell>.Enumerator enumerator = cells.GetEnumerator())
                while (enumerator.MoveNext()) {
                    global::taltalia.field.BeardmanFieldCell cell = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
                    token = ProtoWriter.StartSubItem(cell, writer);
                    Write(cell, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
        // Units follow as field-6 sub-items, after all cells, in the same one-record-per-element
        // form.
        System.Collections.Generic.List<global::taltalia.model.SharedArenaUnit> units = obj.Units;
        if (units != null)
            using (System.Collections.Generic.List<global::taltalia.model.SharedArenaUnit>.Enumerator enumerator = units.GetEnumerator())
                while (enumerator.MoveNext()) {
                    global::taltalia.model.SharedArenaUnit unit = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                    token = ProtoWriter.StartSubItem(unit, writer);
                    Write(unit, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
        int timeOutTime = obj.TimeOutTime;
        // A timeout of 0 is omitted, so a reader sees the field only when it is non-zero.
        if (timeOutTime != 0) {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteInt32(timeOutTime, writer);
        }
    }

    /// <summary>
    /// Merges fields 1 to 7 into obj, creating it when absent, and skips unknown fields. Armies and
    /// request data merge into the existing nested objects, while Cells and Units are appended to.
    /// </summary>
    private static global::taltalia.network.data.GameAwaitData Read(global::taltalia.network.data.GameAwaitData obj, ProtoBuf.ProtoReader reader) {
        int field;
        SubItemToken token;
        while ((field = reader.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1: {
                        if (obj == null) {
                            global::taltalia.network.data.GameAwaitData created = new global::taltalia.network.data.GameAwaitData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // Player1 is the starting point for the nested read, so data for an
                        // existing army merges into it. A null result never clears the property.
                        global::taltalia.model.SharedArmy existing = obj.Player1;
                        token = ProtoReader.StartSubItem(reader);
                        global::taltalia.model.SharedArmy value = Read(existing, reader);
                        ProtoReader.EndSubItem(token, reader);
                        global::taltalia.model.SharedArmy player1 = value;
                        if (player1 != null) {
                            obj.Player1 = player1;
                        }
                        break;
                    }
                case 2: {
                        if (obj == null) {
                            global::taltalia.network.data.GameAwaitData created = new global::taltalia.network.data.GameAwaitData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // Player1Data is merged the same way through the RequestJoinArena Read
                        // overload. Fields 3 and 4 repeat this pattern for the second player.
                        global::taltalia.network.data.RequestJoinArena existing = obj.Player1Data;
                        token = ProtoReader.StartSubItem(reader);
                        global::taltalia.network.data.RequestJoinArena value = Read(existing, reader);
                        ProtoReader.EndSubItem(token, reader);
                        global::taltalia.network.data.RequestJoinArena player1Data = value;
                        if (player1Data != null) {
                            obj.Player1Data = player1Data;
                        }
                        break;
                    }
                case 3: {
                        if (obj == null) {
                            global::taltalia.network.data.GameAwaitData created = new global::taltalia.network.data.GameAwaitData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        global::taltalia.model.SharedArmy existing = obj.Player2;
                        token = ProtoReader.StartSubItem(reader);
                        global::taltalia.model.SharedArmy value = Read(existing, reader);
                        ProtoReader.EndSubItem(token, reader);
                        global::taltalia.model.SharedArmy player2 = value;
                        if (player2 != null) {
                            obj.Player2 = player2;
                        }
                        break;
                    }
                case 4: {
                        if (obj == null) {
                            global::taltalia.network.data.GameAwaitData created = new global::taltalia.network.data.GameAwaitData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        global::taltalia.network.data.RequestJoinArena existing = obj.Player2Data;
                        token = ProtoReader.StartSubItem(reader);
                        global::taltalia.network.data.RequestJoinArena value = Read(existing, reader);
                        ProtoReader.EndSubItem(token, reader);
                        global::taltalia.network.data.RequestJoinArena player2Data = value;
                        if (player2Data != null) {
                            obj.Player2Data = player2Data;
                        }
                        break;
                    }
                case 5: {
                        if (obj == null) {
                            global::taltalia.network.data.GameAwaitData created = new global::taltalia.network.data.GameAwaitData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // Existing cells are kept and the incoming ones appended. With Cells null,
                        // a new list is created and assigned once the run of field-5 records ends.
                        System.Collections.Generic.List<global::taltalia.field.BeardmanFieldCell> list = obj.Cells;
                        System.Collections.Generic.List<global::taltalia.field.BeardmanFieldCell> replacement = list;
                        if (list == null) {
                            list = new System.Collections.Generic.List<global::taltalia.field.BeardmanFieldCell>();
                        }
                        int fieldNumber = reader.FieldNumber;
                        do {
                            System.Collections.Generic.List<global::taltalia.field.BeardmanFieldCell> target = list;
                            token = ProtoReader.StartSubItem(reader);
                            // Each cell is read from null, so none of them reuse an object already
                            // in the list.
                            global::taltalia.field.BeardmanFieldCell item = Read((global::taltalia.field.BeardmanFieldCell)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            target.Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        replacement = (object)replacement == (object)list ? null : list;
                        if (replacement != null) {
                            obj.Cells = replacement;
                        }
                        break;
                    }
                case 6: {
                        if (obj == null) {
                            global::taltalia.network.data.GameAwaitData created = new global::taltalia.network.data.GameAwaitData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // Units follow the same rules as Cells: the existing list is appended to
                        // in place, and a new list is assigned only when the property was null.
                        System.Collections.Generic.List<global::taltalia.model.SharedArenaUnit> list = obj.Units;
                        System.Collections.Generic.List<global::taltalia.model.SharedArenaUnit> replacement = list;
                        if (list == null) {
                            list = new System.Collections.Generic.List<global::taltalia.model.SharedArenaUnit>();
                        }
                        int fieldNumber = reader.FieldNumber;
                        do {
                            System.Collections.Generic.List<global::taltalia.model.SharedArenaUnit> target = list;
                            token = ProtoReader.StartSubItem(reader);
                            global::taltalia.model.SharedArenaUnit item = Read((global::taltalia.model.SharedArenaUnit)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            target.Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        replacement = (object)replacement == (object)list ? null : list;
                        if (replacement != null) {
                            obj.Units = replacement;
                        }
                        break;
                    }
                case 7: {
                        if (obj == null) {
                            global::taltalia.network.data.GameAwaitData created = new global::taltalia.network.data.GameAwaitData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        // The timeout is stored as read. When field 7 is absent, the object keeps
                        // its prior value.
                        int timeOutTime = reader.ReadInt32();
                        obj.TimeOutTime = timeOutTime;
                        break;
                    }
                default: {
                        if (obj == null) {
                            global::taltalia.network.data.GameAwaitData created = new global::taltalia.network.data.GameAwaitData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        reader.SkipField();
                        break;
                    }
            }
        }
        // An input with no fields at all still produces a fresh GameAwaitData, so callers never
        // receive null.
        if (obj == null) {
            global::taltalia.network.data.GameAwaitData created = new global::taltalia.network.data.GameAwaitData();
            ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
}
