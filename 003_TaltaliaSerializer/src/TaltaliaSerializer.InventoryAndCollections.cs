/*
 * Reads and writes several inventory, collection, field-cell and event types as protobuf fields
 * for this TypeModel, with static Write and Read overloads for most of them. Each Write emits a
 * type's members under fixed field numbers, usually skipping zero integers and null references,
 * and nests child objects as length-delimited sub-items opened with StartSubItem and closed with
 * EndSubItem. Each Read loops over field headers until the reader reports the end of the current
 * message, creates its object lazily on the first field, merges into any instance passed in, and
 * skips unknown fields. Nested objects are handled by calling the matching overload between
 * StartSubItem and EndSubItem, so the field numbers used by a Write and its Read must stay in
 * step.
 */
using taltalia.enums;
using taltalia.field;
using taltalia.field.events;
using taltalia.model;
using taltalia.model.collections;
using taltalia.model.inventory;
using ProtoBuf.Meta;

public sealed partial class TaltaliaSerializer : TypeModel
{
    /// <summary>
    /// Fills a SharedWallet from the reader: field 1 carries the chips dictionary as repeated
    /// key/value sub-messages, and any other field number is skipped once an object exists. When
    /// value is passed in and already has a chips dictionary, decoded entries are added to that
    /// dictionary rather than replacing it.
    /// </summary>
    private static taltalia.model.SharedWallet Read(taltalia.model.SharedWallet value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        // ReadFieldHeader returns zero at the end of the current message or sub-item, which ends
        // the loop; otherwise the switch picks the handler by field number.
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num)
            {
                default:
                    // Unknown field numbers are consumed with SkipField so the reader stays
                    // aligned on the next header; the object is still created, so a message made
                    // only of unknown fields yields a SharedWallet rather than null.
                    if (value == null)
                    {
                        value = new taltalia.model.SharedWallet();
                        // NoteObject registers the fresh instance with the reader right after
                        // construction, before any of its fields are read.
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    source.SkipField();
                    break;
                case 1:
                    if (value == null)
                    {
                        value = new taltalia.model.SharedWallet();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    // dictionary1 remembers the dictionary the object held before reading, so that
                    // after the loop the code can tell whether a new one had to be created.
                    System.Collections.Generic.Dictionary<taltalia.enums.ChipKind, int> dictionary = value.chips;
                    System.Collections.Generic.Dictionary<taltalia.enums.ChipKind, int> dictionary1 = dictionary;
                    if(dictionary == null)
                        dictionary = new System.Collections.Generic.Dictionary<taltalia.enums.ChipKind, int>();
                    // The field number is captured so the do/while below keeps consuming map
                    // entries for as long as the next header repeats the same number.
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        // Entries are added through ICollection.Add, which on a Dictionary behaves
                        // like Dictionary.Add and throws if the key is already present, so two
                        // entries with the same ChipKind, whether in one message or when merging
                        // into an existing wallet, make the read fail.
                        System.Collections.Generic.Dictionary<taltalia.enums.ChipKind, int> dictionary2 = dictionary;
                        System.Collections.Generic.KeyValuePair<taltalia.enums.ChipKind, int> keyValuePair;
                        keyValuePair = default(System.Collections.Generic.KeyValuePair<taltalia.enums.ChipKind, int>);
                        System.Collections.Generic.KeyValuePair<taltalia.enums.ChipKind, int> value1 = keyValuePair;
                        // Each map entry is its own length-delimited sub-message: StartSubItem
                        // limits the reader to it, the KeyValuePair overload of Read fills key and
                        // value starting from a default pair, and EndSubItem returns the reader to
                        // the outer message.
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        System.Collections.Generic.KeyValuePair<taltalia.enums.ChipKind, int> keyValuePair1 = Read(value1, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        ((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<taltalia.enums.ChipKind, int>>)dictionary2).Add(keyValuePair1);
                    }
                    while (source.TryReadFieldHeader(fieldNumber));
                    // The == here is a reference comparison. If chips was already non-null, both
                    // variables point to it, dictionary1 becomes null and nothing is assigned
                    // because the entries went straight into it; if chips was null, the newly
                    // built dictionary is stored. Example: reading two entries into a wallet whose
                    // chips is null creates a two-entry dictionary and assigns it.
                    dictionary1 = dictionary1 == dictionary ? null : dictionary;
                    if (dictionary1 != null)
                        value.chips = dictionary1;
                    break;
            }
            continue;
        }
        // Reached when the message held no fields at all; the object is still created here, so
        // this method never returns null.
        if(value == null)
        {
            value = new taltalia.model.SharedWallet();
            global::ProtoBuf.ProtoReader.NoteObject(value, source);
        }

        return value;
    }
    /// <summary>
    /// Writes ID as field 1 and Count as field 2, both as varint Int32, omitting each one that is
    /// zero; an item with both at zero produces an empty sub-message, and Read then leaves both
    /// properties at whatever the new object starts with.
    /// </summary>
    private static void Write(taltalia.model.inventory.SharedInventoryItem value, global::ProtoBuf.ProtoWriter dest)
    {
        // GetType is compared for exact equality, not assignability, so an instance of a derived
        // type throws through ThrowUnexpectedSubtype before anything is written.
        if(value.GetType() != typeof(taltalia.model.inventory.SharedInventoryItem))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.model.inventory.SharedInventoryItem), value.GetType());
        int num = value.ID;
        if(num != 0)
        {
            // Only zero is skipped, so a negative ID is still written; as a protobuf varint a
            // negative Int32 takes ten bytes.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        else {
        }
        num = value.Count;
        if(num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        else {
        }
    }
    /// <summary>
    /// Mirrors the Write above: field 1 sets ID, field 2 sets Count, anything else is skipped. A
    /// field repeated in the stream overwrites the earlier value, so the last one wins, and when
    /// value is passed in, fields absent from the stream keep their current values.
    /// </summary>
    private static taltalia.model.inventory.SharedInventoryItem Read(taltalia.model.inventory.SharedInventoryItem value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num)
            {
                default:
                    if (value == null)
                    {
                        value = new taltalia.model.inventory.SharedInventoryItem();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    source.SkipField();
                    break;
                case 1:
                    if (value == null)
                    {
                        value = new taltalia.model.inventory.SharedInventoryItem();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    int integer = source.ReadInt32();
                    value.ID = integer;
                    break;
                case 2:
                    if (value == null)
                    {
                        value = new taltalia.model.inventory.SharedInventoryItem();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    integer = source.ReadInt32();
                    value.Count = integer;
                    break;
            }
            continue;
        }
        if(value == null)
        {
            value = new taltalia.model.inventory.SharedInventoryItem();
            global::ProtoBuf.ProtoReader.NoteObject(value, source);
        }

        return value;
    }
    /// <summary>
    /// Writes each element of Items as its own field 1 sub-message in list order, then Diff as
    /// field 2 and Size as field 3 when they are non-zero. A null Items writes nothing, and so does
    /// an empty list, so on read the two cases cannot be told apart. Derived types are rejected by
    /// the exact type check before anything is written.
    /// </summary>
    private static void Write(taltalia.model.collections.SharedCollection value, global::ProtoBuf.ProtoWriter dest)
    {
        if(value.GetType() != typeof(taltalia.model.collections.SharedCollection))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.model.collections.SharedCollection), value.GetType());
        System.Collections.Generic.List<taltalia.model.collections.SharedCollectionItem> list = value.Items;
        if (list != null)
        {
            // The using block disposes the List enumerator; changing Items while this loop runs
            // makes MoveNext throw, as List<T> enumerators do.
            using (System.Collections.Generic.List<taltalia.model.collections.SharedCollectionItem>.Enumerator e = list.GetEnumerator())
            {
                while (e.MoveNext())
                {
                    taltalia.model.collections.SharedCollectionItem subValue = e.Current;
                    // There is no packed or counted list: each element gets its own field 1 header
                    // with the String wire type, and the element count is simply how many field 1
                    // entries appear.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    // StartSubItem opens a length-prefixed slot for this element and EndSubItem
                    // closes it once the SharedCollectionItem Write has emitted Index and ID, so
                    // the two calls must always pair up around the nested write.
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(subValue, dest);
                    Write(subValue, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }

        }
        // num is reused for Diff and then Size; each is written only when non-zero.
        int num = value.Diff;
        if(num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        else {
        }
        num = value.Size;
        if(num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        else {
        }
    }
    /// <summary>
    /// Rebuilds a SharedCollection, appending field 1 elements to Items and setting Diff and Size
    /// from fields 2 and 3. When value already has an Items list, decoded elements are appended to
    /// it rather than replacing it.
    /// </summary>
    private static taltalia.model.collections.SharedCollection Read(taltalia.model.collections.SharedCollection value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            // These locals sit outside the switch so case 1 and the integer cases can share i,
            // first as the repeated field number and then as a decoded Int32.
            System.Collections.Generic.List<taltalia.model.collections.SharedCollectionItem> list;
            int i;
            System.Collections.Generic.List<taltalia.model.collections.SharedCollectionItem> list1;
            switch (num)
            {
                default:
                    if (value == null)
                    {
                        value = new taltalia.model.collections.SharedCollection();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    source.SkipField();
                    break;
                case 1:
                    if (value == null)
                    {
                        value = new taltalia.model.collections.SharedCollection();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    list = value.Items;
                    list1 = list;
                    if(list == null)
                        list = new System.Collections.Generic.List<taltalia.model.collections.SharedCollectionItem>();
                    // Consecutive field 1 headers are all consumed by the do/while; if other
                    // fields come between them, the outer loop reaches case 1 again and, because
                    // Items was set the first time, later elements are appended to the same list.
                    // Example: starting from a null Items, fields 1, 1, 2, 1 give Items three
                    // elements and set Diff once.
                    i = source.FieldNumber;
                    do
                    {
                        System.Collections.Generic.List<taltalia.model.collections.SharedCollectionItem> list2 = list;
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // Passing null makes the SharedCollectionItem overload build a new item
                        // for every element instead of merging into an existing one.
                        taltalia.model.collections.SharedCollectionItem sharedCollectionItem = Read((taltalia.model.collections.SharedCollectionItem)null, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                        list2.Add(sharedCollectionItem);
                    }
                    while (source.TryReadFieldHeader(i));
                    // When Items was null, the new list is stored now; when it already existed,
                    // elements went into it directly and list1 becomes null, so no assignment is
                    // needed.
                    list1 = list1 == list ? null : list;
                    if (list1 != null)
                        value.Items = list1;
                    break;
                case 2:
                    if (value == null)
                    {
                        value = new taltalia.model.collections.SharedCollection();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    // Fields 2 and 3 overwrite Diff and Size, so a repeated field keeps its last
                    // value.
                    i = source.ReadInt32();
                    value.Diff = i;
                    break;
                case 3:
                    if (value == null)
                    {
                        value = new taltalia.model.collections.SharedCollection();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    i = source.ReadInt32();
                    value.Size = i;
                    break;
            }
            continue;
        }
        if(value == null)
        {
            value = new taltalia.model.collections.SharedCollection();
            global::ProtoBuf.ProtoReader.NoteObject(value, source);
        }

        return value;
    }
    /// <summary>
    /// Writes Index as field 1 and ID as field 2, each only when non-zero, and rejects derived
    /// types. The SharedCollection Write calls it once per list element, inside that element's
    /// sub-item.
    /// </summary>
    private static void Write(taltalia.model.collections.SharedCollectionItem value, global::ProtoBuf.ProtoWriter dest)
    {
        if(value.GetType() != typeof(taltalia.model.collections.SharedCollectionItem))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.model.collections.SharedCollectionItem), value.GetType());
        int num = value.Index;
        if(num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        else {
        }
        num = value.ID;
        if(num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        else {
        }
    }
    /// <summary>
    /// Fills Index from field 1 and ID from field 2, skipping other fields. Called from the
    /// SharedCollection Read with null, it always builds a new item, and an element sub-message
    /// with no fields still yields an item whose properties keep their initial values.
    /// </summary>
    private static taltalia.model.collections.SharedCollectionItem Read(taltalia.model.collections.SharedCollectionItem value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num)
            {
                default:
                    if (value == null)
                    {
                        value = new taltalia.model.collections.SharedCollectionItem();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    source.SkipField();
                    break;
                case 1:
                    if (value == null)
                    {
                        value = new taltalia.model.collections.SharedCollectionItem();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    int integer = source.ReadInt32();
                    value.Index = integer;
                    break;
                case 2:
                    if (value == null)
                    {
                        value = new taltalia.model.collections.SharedCollectionItem();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    integer = source.ReadInt32();
                    value.ID = integer;
                    break;
            }
            continue;
        }
        if(value == null)
        {
            value = new taltalia.model.collections.SharedCollectionItem();
            global::ProtoBuf.ProtoReader.NoteObject(value, source);
        }

        return value;
    }
    /// <summary>
    /// Writes main and support as sub-messages under fields 1 and 2 when they are non-null,
    /// TimeSpin as field 3 and SpinCost as field 4. Both collections go through the same
    /// SharedCollection Write, so they share one layout and differ only in field number.
    /// </summary>
    private static void Write(taltalia.model.collections.SharedCollectionsField value, global::ProtoBuf.ProtoWriter dest)
    {
        if(value.GetType() != typeof(taltalia.model.collections.SharedCollectionsField))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.model.collections.SharedCollectionsField), value.GetType());
        taltalia.model.collections.SharedCollection subValue = value.main;
        global::ProtoBuf.SubItemToken token;
        if (subValue != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(subValue, dest);
            Write(subValue, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        subValue = value.support;
        if (subValue != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(subValue, dest);
            Write(subValue, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        // Unlike the integer members, TimeSpin has no default check and is written in every
        // message whatever it holds; the String wire type is used because BclHelpers.WriteDateTime
        // emits the time as a nested length-delimited value.
        System.DateTime time = value.TimeSpin;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteDateTime(time, dest);
        // SpinCost follows the integer rule of this file and is skipped when zero.
        int num = value.SpinCost;
        if(num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        else {
        }
    }
    /// <summary>
    /// Restores the two collections, TimeSpin and SpinCost. The current main or support object, if
    /// any, is handed to the SharedCollection Read, so stream data is merged into it, with elements
    /// appended to its Items list, instead of replacing it.
    /// </summary>
    private static taltalia.model.collections.SharedCollectionsField Read(taltalia.model.collections.SharedCollectionsField value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            taltalia.model.collections.SharedCollection subValue;
            global::ProtoBuf.SubItemToken token;
            switch (num)
            {
                default:
                    if (value == null)
                    {
                        value = new taltalia.model.collections.SharedCollectionsField();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    source.SkipField();
                    break;
                case 1:
                    if (value == null)
                    {
                        value = new taltalia.model.collections.SharedCollectionsField();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    subValue = value.main;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // The SharedCollection Read returns its argument when that is non-null and a
                    // new object otherwise, never null, so the check below always passes and main
                    // is set after every field 1.
                    taltalia.model.collections.SharedCollection sharedCollection = Read(subValue, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    subValue = sharedCollection;
                    if (subValue != null)
                        value.main = subValue;
                    break;
                case 2:
                    if (value == null)
                    {
                        value = new taltalia.model.collections.SharedCollectionsField();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    subValue = value.support;
                    token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // Same merging as field 1 but into support; if field 2 appears twice, both
                    // payloads are merged into one object.
                    sharedCollection = Read(subValue, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    subValue = sharedCollection;
                    if (subValue != null)
                        value.support = subValue;
                    break;
                case 3:
                    if (value == null)
                    {
                        value = new taltalia.model.collections.SharedCollectionsField();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    // ReadDateTime reads the nested value that WriteDateTime produced; a repeated
                    // field 3 keeps the last time.
                    System.DateTime dateTime = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                    value.TimeSpin = dateTime;
                    break;
                case 4:
                    if (value == null)
                    {
                        value = new taltalia.model.collections.SharedCollectionsField();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    int integer = source.ReadInt32();
                    value.SpinCost = integer;
                    break;
            }
            continue;
        }
        if(value == null)
        {
            value = new taltalia.model.collections.SharedCollectionsField();
            global::ProtoBuf.ProtoReader.NoteObject(value, source);
        }

        return value;
    }
    /// <summary>
    /// Writes Index, X and Y as fields 1 to 3, Kind as field 4, BonusLevel as field 5 and Trap as
    /// sub-message field 6, skipping zero integers, a Kind whose underlying value is zero and a
    /// null Trap. Only the exact BeardmanFieldCell type is accepted.
    /// </summary>
    private static void Write(taltalia.field.BeardmanFieldCell value, global::ProtoBuf.ProtoWriter dest)
    {
        if(value.GetType() != typeof(taltalia.field.BeardmanFieldCell))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.field.BeardmanFieldCell), value.GetType());
        int num = value.Index;
        if(num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        else {
        }
        num = value.X;
        if(num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        else {
        }
        num = value.Y;
        if(num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        else {
        }
        taltalia.enums.ChipKind subValue = value.Kind;
        // Kind is compared with its underlying zero, so a member equal to zero is never written
        // and a reader keeps whatever Kind the cell already has. Any other value is not written as
        // its numeric value but translated through the table below.
        if(subValue != (taltalia.enums.ChipKind)0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            // Each ChipKind member maps to a fixed wire number: None to -1, Blue through
            // Dreaminess to 100 through 107, and Arrow through LightningToUnit to 201 through 213.
            // Example: Bomb is written as 202. This table must match the one in the Read below, or
            // values change or fail on the round trip.
            switch (subValue)
            {
                case taltalia.enums.ChipKind.None:
                    global::ProtoBuf.ProtoWriter.WriteInt32(-1, dest);
                    break;
                case taltalia.enums.ChipKind.Blue:
                    global::ProtoBuf.ProtoWriter.WriteInt32(100, dest);
                    break;
                case taltalia.enums.ChipKind.Green:
                    global::ProtoBuf.ProtoWriter.WriteInt32(101, dest);
                    break;
                case taltalia.enums.ChipKind.Purple:
                    global::ProtoBuf.ProtoWriter.WriteInt32(102, dest);
                    break;
                case taltalia.enums.ChipKind.Red:
                    global::ProtoBuf.ProtoWriter.WriteInt32(103, dest);
                    break;
                case taltalia.enums.ChipKind.RedSpecial:
                    global::ProtoBuf.ProtoWriter.WriteInt32(104, dest);
                    break;
                case taltalia.enums.ChipKind.Empty:
                    global::ProtoBuf.ProtoWriter.WriteInt32(105, dest);
                    break;
                case taltalia.enums.ChipKind.Chest:
                    global::ProtoBuf.ProtoWriter.WriteInt32(106, dest);
                    break;
                case taltalia.enums.ChipKind.Dreaminess:
                    global::ProtoBuf.ProtoWriter.WriteInt32(107, dest);
                    break;
                case taltalia.enums.ChipKind.Arrow:
                    global::ProtoBuf.ProtoWriter.WriteInt32(201, dest);
                    break;
                case taltalia.enums.ChipKind.Bomb:
                    global::ProtoBuf.ProtoWriter.WriteInt32(202, dest);
                    break;
                case taltalia.enums.ChipKind.Lightning:
                    global::ProtoBuf.ProtoWriter.WriteInt32(203, dest);
                    break;
                case taltalia.enums.ChipKind.Hammer:
                    global::ProtoBuf.ProtoWriter.WriteInt32(204, dest);
                    break;
                case taltalia.enums.ChipKind.BlueBonus:
                    global::ProtoBuf.ProtoWriter.WriteInt32(205, dest);
                    break;
                case taltalia.enums.ChipKind.GreenBonus:
                    global::ProtoBuf.ProtoWriter.WriteInt32(206, dest);
                    break;
                case taltalia.enums.ChipKind.PurpleBonus:
                    global::ProtoBuf.ProtoWriter.WriteInt32(207, dest);
                    break;
                case taltalia.enums.ChipKind.RedBonus:
                    global::ProtoBuf.ProtoWriter.WriteInt32(208, dest);
                    break;
                case taltalia.enums.ChipKind.HelmetBonus:
                    global::ProtoBuf.ProtoWriter.WriteInt32(209, dest);
                    break;
                case taltalia.enums.ChipKind.PipeBonus:
                    global::ProtoBuf.ProtoWriter.WriteInt32(210, dest);
                    break;
                case taltalia.enums.ChipKind.BonusDreaminess:
                    global::ProtoBuf.ProtoWriter.WriteInt32(211, dest);
                    break;
                case taltalia.enums.ChipKind.BonusChest:
                    global::ProtoBuf.ProtoWriter.WriteInt32(212, dest);
                    break;
                case taltalia.enums.ChipKind.LightningToUnit:
                    global::ProtoBuf.ProtoWriter.WriteInt32(213, dest);
                    break;
                // A ChipKind value with no entry in the table, such as one cast from an arbitrary
                // integer, makes ThrowEnumException fail the write.
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, subValue);
                    break;
            }
        }
        else {
        }
        // BonusLevel is written only when non-zero.
        num = value.BonusLevel;
        if(num != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        else {
        }
        // Trap goes into its own length-delimited sub-item filled by the SharedTrapData overload
        // of Write.
        taltalia.model.SharedTrapData sharedTrapData = value.Trap;
        if (sharedTrapData != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(sharedTrapData, dest);
            Write(sharedTrapData, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
    }
    /// <summary>
    /// Decodes a cell written by the Write above. The integer fields overwrite the cell's
    /// properties, Kind is translated back from its wire number, and Trap is merged into the cell's
    /// existing SharedTrapData when there is one.
    /// </summary>
    private static taltalia.field.BeardmanFieldCell Read(taltalia.field.BeardmanFieldCell value, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            int integer;
            switch (num)
            {
                default:
                    if (value == null)
                    {
                        value = new taltalia.field.BeardmanFieldCell();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    source.SkipField();
                    break;
                case 1:
                    if (value == null)
                    {
                        value = new taltalia.field.BeardmanFieldCell();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    integer = source.ReadInt32();
                    value.Index = integer;
                    break;
                case 2:
                    if (value == null)
                    {
                        value = new taltalia.field.BeardmanFieldCell();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    integer = source.ReadInt32();
                    value.X = integer;
                    break;
                case 3:
                    if (value == null)
                    {
                        value = new taltalia.field.BeardmanFieldCell();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    integer = source.ReadInt32();
                    value.Y = integer;
                    break;
                case 4:
                    if (value == null)
                    {
                        value = new taltalia.field.BeardmanFieldCell();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    integer = source.ReadInt32();
                    taltalia.enums.ChipKind subValue = default(taltalia.enums.ChipKind);
                    // Inverse of the table in Write: -1 gives None, 100 to 107 give Blue through
                    // Dreaminess, and 201 to 213 give Arrow through LightningToUnit. Example: 203
                    // becomes Lightning. Any other number, including 0, 108 or 200, reaches
                    // default, and ThrowEnumException fails the read instead of storing the
                    // default subValue.
                    switch (integer)
                    {
                        default:
                            source.ThrowEnumException(typeof(taltalia.enums.ChipKind), integer);
                            break;
                        case -1:
                            subValue = taltalia.enums.ChipKind.None;
                            break;
                        case 100:
                            subValue = taltalia.enums.ChipKind.Blue;
                            break;
                        case 101:
                            subValue = taltalia.enums.ChipKind.Green;
                            break;
                        case 102:
                            subValue = taltalia.enums.ChipKind.Purple;
                            break;
                        case 103:
                            subValue = taltalia.enums.ChipKind.Red;
                            break;
                        case 104:
                            subValue = taltalia.enums.ChipKind.RedSpecial;
                            break;
                        case 105:
                            subValue = taltalia.enums.ChipKind.Empty;
                            break;
                        case 106:
                            subValue = taltalia.enums.ChipKind.Chest;
                            break;
                        case 107:
                            subValue = taltalia.enums.ChipKind.Dreaminess;
                            break;
                        case 201:
                            subValue = taltalia.enums.ChipKind.Arrow;
                            break;
                        case 202:
                            subValue = taltalia.enums.ChipKind.Bomb;
                            break;
                        case 203:
                            subValue = taltalia.enums.ChipKind.Lightning;
                            break;
                        case 204:
                            subValue = taltalia.enums.ChipKind.Hammer;
                            break;
                        case 205:
                            subValue = taltalia.enums.ChipKind.BlueBonus;
                            break;
                        case 206:
                            subValue = taltalia.enums.ChipKind.GreenBonus;
                            break;
                        case 207:
                            subValue = taltalia.enums.ChipKind.PurpleBonus;
                            break;
                        case 208:
                            subValue = taltalia.enums.ChipKind.RedBonus;
                            break;
                        case 209:
                            subValue = taltalia.enums.ChipKind.HelmetBonus;
                            break;
                        case 210:
                            subValue = taltalia.enums.ChipKind.PipeBonus;
                            break;
                        case 211:
                            subValue = taltalia.enums.ChipKind.BonusDreaminess;
                            break;
                        case 212:
                            subValue = taltalia.enums.ChipKind.BonusChest;
                            break;
                        case 213:
                            subValue = taltalia.enums.ChipKind.LightningToUnit;
                            break;
                    }
                    value.Kind = subValue;
                    break;
                case 5:
                    if (value == null)
                    {
                        value = new taltalia.field.BeardmanFieldCell();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    integer = source.ReadInt32();
                    value.BonusLevel = integer;
                    break;
                case 6:
                    if (value == null)
                    {
                        value = new taltalia.field.BeardmanFieldCell();
                        global::ProtoBuf.ProtoReader.NoteObject(value, source);
                    }
                    // The cell's current Trap, possibly null, is passed to the SharedTrapData Read
                    // so an existing trap is filled in place; the result is stored only when it is
                    // non-null.
                    taltalia.model.SharedTrapData subValue1 = value.Trap;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    taltalia.model.SharedTrapData sharedTrapData = Read(subValue1, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                    subValue1 = sharedTrapData;
                    if (subValue1 != null)
                        value.Trap = subValue1;
                    break;
            }
            continue;
        }
        if(value == null)
        {
            value = new taltalia.field.BeardmanFieldCell();
            global::ProtoBuf.ProtoReader.NoteObject(value, source);
        }

        return value;
    }
    /// <summary>
    /// Writes an event by its runtime type: each of seven subtypes is wrapped as a sub-message
    /// under its own field number, from 1 for EvtExploded to 7 for EvtUsedCell, and that subtype's
    /// own Write fills the sub-message. A reader therefore needs the field number to know which
    /// subtype to build. An object whose exact type is EvtBase matches none of the tests and
    /// produces no field at all, while any other unlisted subtype throws through
    /// ThrowUnexpectedSubtype.
    /// </summary>
    private static void Write(taltalia.field.events.EvtBase value, global::ProtoBuf.ProtoWriter dest)
    {
        // The type tests run in this fixed order, so an object that passes more than one of them
        // is written only under the first field it matches; reordering the tests changes the field
        // number such objects get.
        taltalia.field.events.EvtExploded do1 = value as taltalia.field.events.EvtExploded;
        global::ProtoBuf.SubItemToken token;
        if ((value as taltalia.field.events.EvtExploded) != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write(do1, dest);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        else {
            taltalia.field.events.EvtFallTo do2 = value as taltalia.field.events.EvtFallTo;
            if ((value as taltalia.field.events.EvtFallTo) != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                Write(do2, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
            else {
                taltalia.field.events.EvtNewCell do3 = value as taltalia.field.events.EvtNewCell;
                if ((value as taltalia.field.events.EvtNewCell) != null)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                    token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                    Write(do3, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
                else {
                    taltalia.field.events.EvtNewKind do4 = value as taltalia.field.events.EvtNewKind;
                    if ((value as taltalia.field.events.EvtNewKind) != null)
                    {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                        token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                        Write(do4, dest);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                    }
                    else {
                        taltalia.field.events.EvtReshuffle do5 = value as taltalia.field.events.EvtReshuffle;
                        if ((value as taltalia.field.events.EvtReshuffle) != null)
                        {
                            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                            token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                            Write(do5, dest);
                            global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                        }
                        else {
                            taltalia.field.events.EvtSneaky do6 = value as taltalia.field.events.EvtSneaky;
                            if ((value as taltalia.field.events.EvtSneaky) != null)
                            {
                                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
                                token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                                Write(do6, dest);
                                global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                            }
                            else {
                                taltalia.field.events.EvtUsedCell do7 = value as taltalia.field.events.EvtUsedCell;
                                if ((value as taltalia.field.events.EvtUsedCell) != null)
                                {
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
                                    token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                                    Write(do7, dest);
                                    global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                                }
                                else {
                                    // Reached only when none of the seven subtype tests matched;
                                    // an exact EvtBase passes with nothing written, and any other
                                    // type throws.
                                    if(value.GetType() != typeof(taltalia.field.events.EvtBase))
                                        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.field.events.EvtBase), value.GetType());
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
