/*
 * Converts several game request and reply messages to and from the protobuf wire format, with one
 * static Read and/or Write method per message type. Each Write sends fields in field-number order:
 * scalars and enums at their zero or default value are left out, lists go out as one repeated
 * entry per element, and nested objects go out as length-prefixed sub-items that overloads of the
 * same names handle. Each Read loops over field headers, creates the target object lazily on the
 * first field, and fills or appends members as they arrive. It skips unknown fields and returns a
 * new empty instance for an empty message. Enum values are mapped to and from fixed integers, and
 * any value outside that mapping throws in both directions.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using taltalia.network.data;

public sealed partial class TaltaliaSerializer: ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Fills a RequestAuth from the reader, or creates one if value is null; a caller-supplied
	/// instance has fields overwritten and Friends appended to rather than replaced.
	/// </summary>
	private static taltalia.network.data.RequestAuth Read(taltalia.network.data.RequestAuth value, ProtoBuf.ProtoReader source)
	{
		int field;
		// ReadFieldHeader returns 0 at the end of the message or sub-item, which ends the loop;
		// fields may arrive in any order and a repeated scalar field overwrites the earlier value.
		while((field = source.ReadFieldHeader()) > 0)
			switch(field)
			{
				case 1:
					// The object is created only when the first field arrives and is registered
					// with the reader through NoteObject before any member is set, so every case
					// repeats this guard.
					if ((object)value == null)
					{
						value = new taltalia.network.data.RequestAuth();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					value.ID = source.ReadInt64();
					break;
				case 2:
					if ((object)value == null)
					{
						value = new taltalia.network.data.RequestAuth();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					// tmp keeps the original list reference so the code can tell later whether a
					// new list had to be created.
					System.Collections.Generic.List<long> list = value.Friends, tmp = list;
					if(list == null) list = new System.Collections.Generic.List<long>();

					// Repeated longs are accepted both unpacked and packed; for example Friends
					// [5, 9] unpacked is 0x10 0x05 0x10 0x09, each element carrying its own header
					// (2<<3)|0 = 0x10.
					if (source.WireType != ProtoBuf.WireType.String)
					{
						// TryReadFieldHeader reads the next header only when it carries this same
						// field number, so consecutive unpacked entries are drained in one pass
						// and any other field is left for the outer loop.
						int lastFriendsFieldNumber = source.FieldNumber;
						do
						{
							list.Add(source.ReadInt64());
						} while (source.TryReadFieldHeader(lastFriendsFieldNumber));
					}
					else
					{
						// The packed form is one length-delimited block with no per-element
						// headers, such as 0x12 0x02 0x05 0x09; HasSubValue stays true until that
						// block is used up.
						ProtoBuf.SubItemToken subTokenFriends = ProtoBuf.ProtoReader.StartSubItem(source);
						while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
						{
							list.Add(source.ReadInt64());
						}
						ProtoBuf.ProtoReader.EndSubItem(subTokenFriends, source);
					}
					// The property is assigned only when a new list was made; an existing list was
					// filled in place, so writing it back is not needed.
					if(!((object)tmp == (object)list)) value.Friends = list;
					break;
				case 3:
					if ((object)value == null)
					{
						value = new taltalia.network.data.RequestAuth();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					value.SeaDistance = source.ReadInt32();
					break;
				// Unknown field numbers are skipped by SkipField according to their wire type, so
				// newer senders with extra fields can still be read.
				default:
					if ((object)value == null)
					{
						value = new taltalia.network.data.RequestAuth();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					source.SkipField();
					break;
			}
		// An empty message (zero fields) still yields a non-null instance, so callers never
		// receive null from this method.
		if ((object)value == null)
		{
			value = new taltalia.network.data.RequestAuth();
			ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		return value;
	}
	/// <summary>
	/// ChestID is written even when it is 0, unlike the zero checks in the other writers, so field
	/// 1 is always present in the output.
	/// </summary>
	private static void Write(taltalia.network.data.RequestTakeFriendReward value, ProtoBuf.ProtoWriter writer)
	{
		// Only the exact type is accepted; a subclass instance makes ThrowUnexpectedSubtype throw
		// rather than lose the subclass's extra data.
		if(((object)value).GetType() != typeof(taltalia.network.data.RequestTakeFriendReward)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.network.data.RequestTakeFriendReward), ((object)value).GetType());
		int tmp = value.ChestID;
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
		ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
	}
	/// <summary>
	/// Reads the single ChestID field; a missing field 1 leaves ChestID at whatever the constructor
	/// set.
	/// </summary>
	private static taltalia.network.data.RequestTakeFriendReward Read(taltalia.network.data.RequestTakeFriendReward value, ProtoBuf.ProtoReader source)
	{
		int field;
		while((field = source.ReadFieldHeader()) > 0)
			switch(field)
			{
				case 1:
					if ((object)value == null)
					{
						value = new taltalia.network.data.RequestTakeFriendReward();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					value.ChestID = source.ReadInt32();
					break;
				default:
					if ((object)value == null)
					{
						value = new taltalia.network.data.RequestTakeFriendReward();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					source.SkipField();
					break;
			}
		if ((object)value == null)
		{
			value = new taltalia.network.data.RequestTakeFriendReward();
			ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		return value;
	}
	/// <summary>
	/// SelectedCells is written unpacked, one Variant entry per element; a null or empty list
	/// writes nothing, so the reader leaves SelectedCells as the constructor set it.
	/// </summary>
	private static void Write(taltalia.network.data.RequestTurnData value, ProtoBuf.ProtoWriter writer)
	{
		if(((object)value).GetType() != typeof(taltalia.network.data.RequestTurnData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.network.data.RequestTurnData), ((object)value).GetType());
		System.Collections.Generic.List<int> list;
		if ((list = value.SelectedCells) != null)
		{
			foreach (int tmp in list)
			{
				// For cells [3, 7] the output is 0x08 0x03 0x08 0x07; header 0x08 is (1<<3)|0, and
				// a negative cell number takes ten varint bytes.
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
			}
		}
	}
	/// <summary>
	/// Appends SelectedCells into any list already on value, so reading into a reused instance
	/// accumulates earlier cells.
	/// </summary>
	private static taltalia.network.data.RequestTurnData Read(taltalia.network.data.RequestTurnData value, ProtoBuf.ProtoReader source)
	{
		int field;
		while((field = source.ReadFieldHeader()) > 0)
			switch(field)
			{
				case 1:
					if ((object)value == null)
					{
						value = new taltalia.network.data.RequestTurnData();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					System.Collections.Generic.List<int> list = value.SelectedCells, tmp = list;
					if(list == null) list = new System.Collections.Generic.List<int>();

					// Unlike Write, this accepts the packed form (wire type String) as well, so
					// senders that pack repeated ints can be read.
					if (source.WireType != ProtoBuf.WireType.String)
					{
						int lastSelectedCellsFieldNumber = source.FieldNumber;
						do
						{
							list.Add(source.ReadInt32());
						} while (source.TryReadFieldHeader(lastSelectedCellsFieldNumber));
					}
					else
					{
						ProtoBuf.SubItemToken subTokenSelectedCells = ProtoBuf.ProtoReader.StartSubItem(source);
						while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
						{
							list.Add(source.ReadInt32());
						}
						ProtoBuf.ProtoReader.EndSubItem(subTokenSelectedCells, source);
					}
					if(!((object)tmp == (object)list)) value.SelectedCells = list;
					break;
				default:
					if ((object)value == null)
					{
						value = new taltalia.network.data.RequestTurnData();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					source.SkipField();
					break;
			}
		if ((object)value == null)
		{
			value = new taltalia.network.data.RequestTurnData();
			ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		return value;
	}
	/// <summary>
	/// Writes Cells as field 1 and Events as field 2, each element as its own length-prefixed
	/// sub-item, then Type as field 3.
	/// </summary>
	private static void Write(taltalia.network.data.GameTurnData value, ProtoBuf.ProtoWriter writer)
	{
		if(((object)value).GetType() != typeof(taltalia.network.data.GameTurnData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.network.data.GameTurnData), ((object)value).GetType());
		System.Collections.Generic.List<taltalia.field.BeardmanFieldCell> list;
		if ((list = value.Cells) != null)
		{
			foreach (taltalia.field.BeardmanFieldCell tmp in list)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				// StartSubItem and EndSubItem wrap the nested Write so the element's bytes get a
				// length prefix; each Start must be matched by its End before the next element.
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
					Write(tmp, writer);
					ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				
			}
		}
		System.Collections.Generic.List<taltalia.field.events.EvtBase> list0;
		if ((list0 = value.Events) != null)
		{
			foreach (taltalia.field.events.EvtBase tmp in list0)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
					// Write(EvtBase) is passed the element as its declared type, so any handling
					// of event subclasses rests on that overload.
					Write(tmp, writer);
					ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				
			}
		}
		// Turn is left off the wire, so a reader that gets no field 3 keeps the Type its
		// constructor set.
		taltalia.enums.FieldTurnType tmp0 = value.Type;
		if (tmp0 != taltalia.enums.FieldTurnType.Turn)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
			switch (tmp0)
			{
				case taltalia.enums.FieldTurnType.Turn:
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case taltalia.enums.FieldTurnType.Collector:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				default:
					// An enum value outside the two mapped members throws instead of writing an
					// arbitrary integer.
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmp0);
					break;
			}
		}
	}
	/// <summary>
	/// Cells and Events are appended to any lists already on value; each element is read as a
	/// separate length-delimited sub-item.
	/// </summary>
	private static taltalia.network.data.GameTurnData Read(taltalia.network.data.GameTurnData value, ProtoBuf.ProtoReader source)
	{
		int field;
		while((field = source.ReadFieldHeader()) > 0)
			switch(field)
			{
				case 1:
					if ((object)value == null)
					{
						value = new taltalia.network.data.GameTurnData();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					System.Collections.Generic.List<taltalia.field.BeardmanFieldCell> list = value.Cells, tmp = list;
					if(list == null) list = new System.Collections.Generic.List<taltalia.field.BeardmanFieldCell>();
					// Elements with field number 1 that come one after another are read in this
					// do-while; field 1 entries split by other fields re-enter this case and keep
					// appending.
					int lastCellsFieldNumber = source.FieldNumber;
					do
					{
						ProtoBuf.SubItemToken cellToken = ProtoBuf.ProtoReader.StartSubItem(source);
						// Passing null makes the nested Read create a fresh cell for each element,
						// so elements never share an instance.
						taltalia.field.BeardmanFieldCell cell = Read((taltalia.field.BeardmanFieldCell)null, source);
						ProtoBuf.ProtoReader.EndSubItem(cellToken, source);
						list.Add(cell);
					} while (source.TryReadFieldHeader(lastCellsFieldNumber));
					if(!((object)tmp == (object)list)) value.Cells = list;
					break;
				case 2:
					if ((object)value == null)
					{
						value = new taltalia.network.data.GameTurnData();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					System.Collections.Generic.List<taltalia.field.events.EvtBase> list0 = value.Events, tmp0 = list0;
					if(list0 == null) list0 = new System.Collections.Generic.List<taltalia.field.events.EvtBase>();
					int lastEventsFieldNumber = source.FieldNumber;
					do
					{
						ProtoBuf.SubItemToken eventToken = ProtoBuf.ProtoReader.StartSubItem(source);
						// Events are read through the EvtBase overload, so the instance type in
						// the list is whatever that overload returns.
						taltalia.field.events.EvtBase evt = Read((taltalia.field.events.EvtBase)null, source);
						ProtoBuf.ProtoReader.EndSubItem(eventToken, source);
						list0.Add(evt);
					} while (source.TryReadFieldHeader(lastEventsFieldNumber));
					if(!((object)tmp0 == (object)list0)) value.Events = list0;
					break;
				case 3:
					if ((object)value == null)
					{
						value = new taltalia.network.data.GameTurnData();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					taltalia.enums.FieldTurnType tmp1;
					// Wire integers 0 and 1 map to Turn and Collector; any other value throws
					// through ThrowEnumException.
					int tmp1f = source.ReadInt32();
					switch(tmp1f)
					{
						case 0: tmp1 = taltalia.enums.FieldTurnType.Turn; break;
						case 1: tmp1 = taltalia.enums.FieldTurnType.Collector; break;
						// The default assignment after the throw exists for C# definite
						// assignment, since the language cannot see that the call never returns.
						default: source.ThrowEnumException(typeof(taltalia.enums.FieldTurnType), tmp1f); tmp1 = default(taltalia.enums.FieldTurnType); break;
					}
					value.Type = tmp1;
					break;
				default:
					if ((object)value == null)
					{
						value = new taltalia.network.data.GameTurnData();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					source.SkipField();
					break;
			}
		if ((object)value == null)
		{
			value = new taltalia.network.data.GameTurnData();
			ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		return value;
	}
	/// <summary>
	/// TurnID and TurnTime are skipped when zero; Abilities go out as one length-prefixed sub-item
	/// per element under field 3.
	/// </summary>
	private static void Write(taltalia.network.data.GameStartData value, ProtoBuf.ProtoWriter writer)
	{
		if(((object)value).GetType() != typeof(taltalia.network.data.GameStartData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.network.data.GameStartData), ((object)value).GetType());
		long tmp0 = value.TurnID;
		if (tmp0 != (long)0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			// TurnID is a 64-bit varint; a value such as 300 encodes as 0xAC 0x02 after header
			// 0x08.
			ProtoBuf.ProtoWriter.WriteInt64(tmp0, writer);
		}
		int tmp1 = value.TurnTime;
		if (tmp1 != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(tmp1, writer);
		}
		System.Collections.Generic.List<taltalia.abilities.events.AbilityEvent> list;
		if ((list = value.Abilities) != null)
		{
			foreach (taltalia.abilities.events.AbilityEvent tmp2 in list)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(tmp2, writer);
					Write(tmp2, writer);
					ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				
			}
		}
	}
	/// <summary>
	/// Reads TurnID, TurnTime and Abilities; missing scalar fields stay at their constructor
	/// values, and abilities append to an existing list.
	/// </summary>
	private static taltalia.network.data.GameStartData Read(taltalia.network.data.GameStartData value, ProtoBuf.ProtoReader source)
	{
		int field;
		while((field = source.ReadFieldHeader()) > 0)
			switch(field)
			{
				case 1:
					if ((object)value == null)
					{
						value = new taltalia.network.data.GameStartData();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					value.TurnID = source.ReadInt64();
					break;
				case 2:
					if ((object)value == null)
					{
						value = new taltalia.network.data.GameStartData();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					value.TurnTime = source.ReadInt32();
					break;
				case 3:
					if ((object)value == null)
					{
						value = new taltalia.network.data.GameStartData();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					System.Collections.Generic.List<taltalia.abilities.events.AbilityEvent> list = value.Abilities, tmp = list;
					if(list == null) list = new System.Collections.Generic.List<taltalia.abilities.events.AbilityEvent>();
					int lastAbilitiesFieldNumber = source.FieldNumber;
					do
					{
						ProtoBuf.SubItemToken abilityToken = ProtoBuf.ProtoReader.StartSubItem(source);
						// Each ability is read into a new instance through the AbilityEvent
						// overload between its own sub-item start and end.
						taltalia.abilities.events.AbilityEvent ability = Read((taltalia.abilities.events.AbilityEvent)null, source);
						ProtoBuf.ProtoReader.EndSubItem(abilityToken, source);
						list.Add(ability);
					} while (source.TryReadFieldHeader(lastAbilitiesFieldNumber));
					if(!((object)tmp == (object)list)) value.Abilities = list;
					break;
				default:
					if ((object)value == null)
					{
						value = new taltalia.network.data.GameStartData();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					source.SkipField();
					break;
			}
		if ((object)value == null)
		{
			value = new taltalia.network.data.GameStartData();
			ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		return value;
	}
	/// <summary>
	/// Status is mapped to integers 1 to 4 and Size is written as a plain varint; each is skipped
	/// when it holds its default.
	/// </summary>
	private static void Write(taltalia.network.data.PlayerStatusData value, ProtoBuf.ProtoWriter writer)
	{
		if(((object)value).GetType() != typeof(taltalia.network.data.PlayerStatusData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.network.data.PlayerStatusData), ((object)value).GetType());
		taltalia.enums.PlayerStatus tmp0 = value.Status;
		// The enum's default value has no case below and is never written, so a reader sees no
		// field 1 and keeps its constructor value.
		if (tmp0 != default(taltalia.enums.PlayerStatus))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch (tmp0)
			{
				case taltalia.enums.PlayerStatus.ALREADY_JOINED_POOL:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case taltalia.enums.PlayerStatus.JOINED_POOL:
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case taltalia.enums.PlayerStatus.LEAVED_POOL:
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				case taltalia.enums.PlayerStatus.ADMIN_CLEARED_ALL_FRIEND_INVITES:
					ProtoBuf.ProtoWriter.WriteInt32(4, writer);
					break;
				default:
					// Any Status other than the four mapped members, including undefined numeric
					// casts, throws here.
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmp0);
					break;
			}
		}
		int tmp1 = value.Size;
		if (tmp1 != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(tmp1, writer);
		}
	}
	/// <summary>
	/// Decodes Status from integers 1 to 4 and Size as a varint; any other Status number throws
	/// during the read.
	/// </summary>
	private static taltalia.network.data.PlayerStatusData Read(taltalia.network.data.PlayerStatusData value, ProtoBuf.ProtoReader source)
	{
		int field;
		while((field = source.ReadFieldHeader()) > 0)
			switch(field)
			{
				case 1:
					if ((object)value == null)
					{
						value = new taltalia.network.data.PlayerStatusData();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					taltalia.enums.PlayerStatus tmp0;
					// A Status of 0 sent by some other writer does not appear in the switch below
					// and throws.
					int tmp0f = source.ReadInt32();
					switch(tmp0f)
					{
						case 1: tmp0 = taltalia.enums.PlayerStatus.ALREADY_JOINED_POOL; break;
						case 2: tmp0 = taltalia.enums.PlayerStatus.JOINED_POOL; break;
						case 3: tmp0 = taltalia.enums.PlayerStatus.LEAVED_POOL; break;
						case 4: tmp0 = taltalia.enums.PlayerStatus.ADMIN_CLEARED_ALL_FRIEND_INVITES; break;
						default: source.ThrowEnumException(typeof(taltalia.enums.PlayerStatus), tmp0f); tmp0 = default(taltalia.enums.PlayerStatus); break;
					}
					value.Status = tmp0;
					break;
				case 2:
					if ((object)value == null)
					{
						value = new taltalia.network.data.PlayerStatusData();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					value.Size = source.ReadInt32();
					break;
				default:
					if ((object)value == null)
					{
						value = new taltalia.network.data.PlayerStatusData();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					source.SkipField();
					break;
			}
		if ((object)value == null)
		{
			value = new taltalia.network.data.PlayerStatusData();
			ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		return value;
	}
	/// <summary>
	/// ErrorID is mapped to a fixed integer in the same order as the case list, from NOT_AUTHED = 1
	/// up to ARENA_NOT_FOUND = 32; Param1 and Param2 follow as plain varints.
	/// </summary>
	private static void Write(taltalia.network.data.ErrorCodeData value, ProtoBuf.ProtoWriter writer)
	{
		if(((object)value).GetType() != typeof(taltalia.network.data.ErrorCodeData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.network.data.ErrorCodeData), ((object)value).GetType());
		taltalia.enums.ErrorCode tmp0 = value.ErrorID;
		// The enum's default value is left out entirely, so an ErrorCodeData holding it serializes
		// with no field 1.
		if (tmp0 != default(taltalia.enums.ErrorCode))
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			// Each member's wire number is fixed here rather than taken from its underlying enum
			// value, so reordering the enum does not change the output, but adding a member needs
			// a new case or it throws.
			switch (tmp0)
			{
				case taltalia.enums.ErrorCode.NOT_AUTHED:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case taltalia.enums.ErrorCode.NO_ACTIVE_GAME_FOUND:
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case taltalia.enums.ErrorCode.NOT_YOUR_TURN:
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				case taltalia.enums.ErrorCode.REQUEST_IS_UNKNOWN:
					ProtoBuf.ProtoWriter.WriteInt32(4, writer);
					break;
				case taltalia.enums.ErrorCode.NO_CELLS_SELECTED:
					ProtoBuf.ProtoWriter.WriteInt32(5, writer);
					break;
				case taltalia.enums.ErrorCode.CELL_SELECTION_FAILED:
					ProtoBuf.ProtoWriter.WriteInt32(6, writer);
					break;
				case taltalia.enums.ErrorCode.ALREADY_POSTED_EGG:
					ProtoBuf.ProtoWriter.WriteInt32(7, writer);
					break;
				case taltalia.enums.ErrorCode.REWARD_IS_AREADY_TAKEN:
					ProtoBuf.ProtoWriter.WriteInt32(8, writer);
					break;
				case taltalia.enums.ErrorCode.NO_REWARD_AVAIL:
					ProtoBuf.ProtoWriter.WriteInt32(9, writer);
					break;
				case taltalia.enums.ErrorCode.TEMPLATE_NOT_FOUND:
					ProtoBuf.ProtoWriter.WriteInt32(10, writer);
					break;
				case taltalia.enums.ErrorCode.NOT_ENOUGHT_CHIPS:
					ProtoBuf.ProtoWriter.WriteInt32(11, writer);
					break;
				case taltalia.enums.ErrorCode.ARMY_REQUIRED:
					ProtoBuf.ProtoWriter.WriteInt32(12, writer);
					break;
				case taltalia.enums.ErrorCode.UNIT_COUNT_ZERO:
					ProtoBuf.ProtoWriter.WriteInt32(13, writer);
					break;
				case taltalia.enums.ErrorCode.ACTION_BLOCKED:
					ProtoBuf.ProtoWriter.WriteInt32(14, writer);
					break;
				case taltalia.enums.ErrorCode.GIFT_NOT_FOUND:
					ProtoBuf.ProtoWriter.WriteInt32(15, writer);
					break;
				case taltalia.enums.ErrorCode.NO_RUNE_OF_SPEED:
					ProtoBuf.ProtoWriter.WriteInt32(16, writer);
					break;
				case taltalia.enums.ErrorCode.NO_ITEMS:
					ProtoBuf.ProtoWriter.WriteInt32(17, writer);
					break;
				case taltalia.enums.ErrorCode.CONTENT_ERROR:
					ProtoBuf.ProtoWriter.WriteInt32(18, writer);
					break;
				case taltalia.enums.ErrorCode.ATTACKER_IS_DEAD:
					ProtoBuf.ProtoWriter.WriteInt32(19, writer);
					break;
				case taltalia.enums.ErrorCode.TARGET_IS_DEAD:
					ProtoBuf.ProtoWriter.WriteInt32(20, writer);
					break;
				case taltalia.enums.ErrorCode.RANK_REWARD_IS_TAKEN:
					ProtoBuf.ProtoWriter.WriteInt32(21, writer);
					break;
				case taltalia.enums.ErrorCode.RANK_REWARD_NOT_AVAIL_FOR_YOU:
					ProtoBuf.ProtoWriter.WriteInt32(22, writer);
					break;
				case taltalia.enums.ErrorCode.NO_SKILL:
					ProtoBuf.ProtoWriter.WriteInt32(23, writer);
					break;
				case taltalia.enums.ErrorCode.NO_SKILL_LOGIC:
					ProtoBuf.ProtoWriter.WriteInt32(24, writer);
					break;
				case taltalia.enums.ErrorCode.SKILL_LOGIC_NOT_AVAIL:
					ProtoBuf.ProtoWriter.WriteInt32(25, writer);
					break;
				case taltalia.enums.ErrorCode.SKILL_EMPTY_TARGETS:
					ProtoBuf.ProtoWriter.WriteInt32(26, writer);
					break;
				case taltalia.enums.ErrorCode.NO_HERO:
					ProtoBuf.ProtoWriter.WriteInt32(27, writer);
					break;
				case taltalia.enums.ErrorCode.EFFECT_IS_NOT_ACTIVE:
					ProtoBuf.ProtoWriter.WriteInt32(28, writer);
					break;
				case taltalia.enums.ErrorCode.TRAP_IS_ALREADY_SET:
					ProtoBuf.ProtoWriter.WriteInt32(29, writer);
					break;
				case taltalia.enums.ErrorCode.PET_SUMMONED:
					ProtoBuf.ProtoWriter.WriteInt32(30, writer);
					break;
				case taltalia.enums.ErrorCode.NO_TUNNEL:
					ProtoBuf.ProtoWriter.WriteInt32(31, writer);
					break;
				case taltalia.enums.ErrorCode.ARENA_NOT_FOUND:
					ProtoBuf.ProtoWriter.WriteInt32(32, writer);
					break;
				default:
					// An ErrorCode not listed above makes the write throw.
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmp0);
					break;
			}
		}
		// Param1 and Param2 are skipped when zero; negative values are written as ten-byte varints
		// because WriteInt32 sign-extends them.
		int tmp1 = value.Param1;
		if (tmp1 != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(tmp1, writer);
		}
		int tmp2 = value.Param2;
		if (tmp2 != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(tmp2, writer);
		}
	}
}
