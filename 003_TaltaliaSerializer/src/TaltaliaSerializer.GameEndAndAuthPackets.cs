/*
 * Protocol Buffers serialization through protobuf-net's ProtoWriter and ProtoReader for a
 * stolen-chip effect, used abilities, game end, auth response and friend-invite result messages.
 * Each Write overload rejects subtypes, then emits fields in ascending number order, skipping zero
 * numbers and null references. Each Read overload loops over field headers, creates its target
 * only once a field arrives or at the end, and skips unknown field numbers. Nested messages are
 * handed to other Write and Read overloads of this partial class, always between StartSubItem and
 * EndSubItem. Repeated numeric fields are written unpacked but read in either packed or unpacked
 * form.
 */
using System;
using System.Collections.Generic;
using taltalia.abilities.events;
using taltalia.enums;
using taltalia.model;
using taltalia.model.collections;
using taltalia.model.inventory;
using taltalia.network.data;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class TaltaliaSerializer : TypeModel
{
	private static StolenChipEffectData Read(StolenChipEffectData value, ProtoReader reader)
	{
		// Declared outside the loop so every accepted field 2 value is cast into it; a value
		// outside the accepted list throws, so no unchecked value reaches Type.
		ChipKind chipKind = default(ChipKind);
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			// The instance is built only once a field header is seen, so a caller-supplied object
			// is filled in place, and a new one is registered with the reader through NoteObject
			// before any field is stored.
			if (value == null)
			{
				value = new StolenChipEffectData();
				ProtoReader.NoteObject(value, reader);
			}
			switch (fieldNumber)
			{
			case 1:
				value.OwnerID = reader.ReadInt64();
				break;
			case 2:
			{
				int raw = reader.ReadInt32();
				// Only the listed integers are accepted and cast directly to ChipKind: raw 205
				// becomes (ChipKind)205, while raw 0 or 108 reaches ThrowEnumException.
				switch (raw)
				{
				case -1:
				case 100:
				case 101:
				case 102:
				case 103:
				case 104:
				case 105:
				case 106:
				case 107:
				case 201:
				case 202:
				case 203:
				case 204:
				case 205:
				case 206:
				case 207:
				case 208:
				case 209:
				case 210:
				case 211:
				case 212:
				case 213:
					chipKind = (ChipKind)raw;
					break;
				default:
					reader.ThrowEnumException(typeof(ChipKind), raw);
					break;
				}
				value.Type = chipKind;
				break;
			}
			case 3:
				value.Count = reader.ReadInt32();
				break;
			case 4:
				value.AbilityID = reader.ReadInt32();
				break;
			// Unrecognised field numbers are consumed and dropped, so a payload with extra fields
			// still reads.
			default:
				reader.SkipField();
				break;
			}
		}
		// An empty payload with a null input still yields a new, registered object rather than
		// null.
		if (value == null)
		{
			value = new StolenChipEffectData();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// Throws for any subtype, since only UsedAbilityData's own fields are written here.
	/// </summary>
	private static void Write(UsedAbilityData value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(UsedAbilityData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(UsedAbilityData), value.GetType());
		}
		int unitID = value.UnitID;
		// A zero UnitID is left out of the output, so reading it back leaves UnitID at whatever
		// the new object starts with.
		if (unitID != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(unitID, writer);
		}
		List<AbilityEvent> abilities = value.Abilities;
		if (abilities != null)
		{
			// Each ability becomes its own length-delimited field 2 entry, nested through the
			// AbilityEvent Write overload.
			foreach (AbilityEvent ability in abilities)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(ability, writer);
				Write(ability, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
	}

	private static UsedAbilityData Read(UsedAbilityData value, ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				value = new UsedAbilityData();
				ProtoReader.NoteObject(value, reader);
			}
			switch (fieldNumber)
			{
			case 1:
				value.UnitID = reader.ReadInt32();
				break;
			case 2:
			{
				// An existing list is appended to rather than replaced, so reading into a
				// populated object adds to its abilities.
				List<AbilityEvent> original = value.Abilities;
				List<AbilityEvent> abilities = original ?? new List<AbilityEvent>();
				// TryReadFieldHeader consumes the next header only when it carries this same field
				// number, so the do-while gathers a run of adjacent field 2 entries in one pass;
				// entries separated by other fields re-enter this case and append to the same
				// list.
				fieldNumber = reader.FieldNumber;
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					AbilityEvent item = Read((AbilityEvent)null, reader);
					ProtoReader.EndSubItem(token, reader);
					abilities.Add(item);
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				// The setter runs only when a new list was created here.
				if (original != abilities)
				{
					value.Abilities = abilities;
				}
				break;
			}
			default:
				reader.SkipField();
				break;
			}
		}
		if (value == null)
		{
			value = new UsedAbilityData();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	private static void Write(GameEndData value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(GameEndData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(GameEndData), value.GetType());
		}
		GameEndReason status = value.Status;
		// Status is skipped when zero; any other value must be one of the eight listed cases or
		// ThrowEnumException is raised.
		if (status != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			// Each reason is mapped to an explicit wire number, for example BASE_DESTROYED is
			// written as 4, and Read applies the same table in reverse.
			switch (status)
			{
			case GameEndReason.OPPONENT_DISCONNECTED:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case GameEndReason.OPPONENT_LEAVED:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case GameEndReason.YOU_LEAVED:
				ProtoWriter.WriteInt32(3, writer);
				break;
			case GameEndReason.BASE_DESTROYED:
				ProtoWriter.WriteInt32(4, writer);
				break;
			case GameEndReason.TURNS_FAILED:
				ProtoWriter.WriteInt32(5, writer);
				break;
			case GameEndReason.CLIENT_READY_FAILED:
				ProtoWriter.WriteInt32(6, writer);
				break;
			case GameEndReason.NO_UNITS_TO_FIGHT:
				ProtoWriter.WriteInt32(7, writer);
				break;
			case GameEndReason.REASON_3:
				ProtoWriter.WriteInt32(8, writer);
				break;
			default:
				ProtoWriter.ThrowEnumException(writer, status);
				break;
			}
		}
		long winnerID = value.WinnerID;
		// A zero WinnerID is not written.
		if (winnerID != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt64(winnerID, writer);
		}
	}

	private static GameEndData Read(GameEndData value, ProtoReader reader)
	{
		GameEndReason status = default(GameEndReason);
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				value = new GameEndData();
				ProtoReader.NoteObject(value, reader);
			}
			switch (fieldNumber)
			{
			case 1:
			{
				int raw = reader.ReadInt32();
				// Wire 4 becomes BASE_DESTROYED and wire 8 becomes REASON_3; 0, 9 or any other
				// number throws, and a missing field 1 leaves Status untouched.
				switch (raw)
				{
				case 1:
					status = GameEndReason.OPPONENT_DISCONNECTED;
					break;
				case 2:
					status = GameEndReason.OPPONENT_LEAVED;
					break;
				case 3:
					status = GameEndReason.YOU_LEAVED;
					break;
				case 4:
					status = GameEndReason.BASE_DESTROYED;
					break;
				case 5:
					status = GameEndReason.TURNS_FAILED;
					break;
				case 6:
					status = GameEndReason.CLIENT_READY_FAILED;
					break;
				case 7:
					status = GameEndReason.NO_UNITS_TO_FIGHT;
					break;
				case 8:
					status = GameEndReason.REASON_3;
					break;
				default:
					reader.ThrowEnumException(typeof(GameEndReason), raw);
					break;
				}
				value.Status = status;
				break;
			}
			case 2:
				value.WinnerID = reader.ReadInt64();
				break;
			default:
				reader.SkipField();
				break;
			}
		}
		if (value == null)
		{
			value = new GameEndData();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	private static void Write(AuthResponseData value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(AuthResponseData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(AuthResponseData), value.GetType());
		}
		// Fields go out in order 1 through 12, scalars omitted at zero and references at null.
		long id = value.ID;
		if (id != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(id, writer);
		}
		int teeth = value.Teeth;
		if (teeth != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(teeth, writer);
		}
		// One token variable is reused by every nested message below; each StartSubItem is paired
		// with its EndSubItem before the next.
		SubItemToken token;
		List<SharedFriend> friends = value.Friends;
		if (friends != null)
		{
			foreach (SharedFriend friend in friends)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				token = ProtoWriter.StartSubItem(friend, writer);
				Write(friend, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		List<long> invitedUsers = value.InvitedUsers;
		if (invitedUsers != null)
		{
			// Invited user ids are written unpacked, one field 4 header per id; Read accepts this
			// and the packed form.
			foreach (long invitedUser in invitedUsers)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
				ProtoWriter.WriteInt64(invitedUser, writer);
			}
		}
		SharedChickenHouse chickenHouse = value.ChickenHouse;
		if (chickenHouse != null)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
			token = ProtoWriter.StartSubItem(chickenHouse, writer);
			Write(chickenHouse, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		string dateNow = value.DateNow;
		// Only null is skipped, so an empty DateNow is still written as a zero-length string.
		if (dateNow != null)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
			ProtoWriter.WriteString(dateNow, writer);
		}
		int sentFriendInviteTaken = value.SentFriendInviteTaken;
		if (sentFriendInviteTaken != 0)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			ProtoWriter.WriteInt32(sentFriendInviteTaken, writer);
		}
		ContentData cData = value.CData;
		if (cData != null)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
			token = ProtoWriter.StartSubItem(cData, writer);
			Write(cData, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		List<SharedGift> gifts = value.Gifts;
		if (gifts != null)
		{
			foreach (SharedGift gift in gifts)
			{
				ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
				token = ProtoWriter.StartSubItem(gift, writer);
				Write(gift, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		SharedCollectionsField collections = value.Collections;
		if (collections != null)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
			token = ProtoWriter.StartSubItem(collections, writer);
			Write(collections, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		List<SharedInventoryItem> items = value.Items;
		if (items != null)
		{
			foreach (SharedInventoryItem item in items)
			{
				ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
				token = ProtoWriter.StartSubItem(item, writer);
				Write(item, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		int sentFriendInviteCount = value.SentFriendInviteCount;
		if (sentFriendInviteCount != 0)
		{
			ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
			ProtoWriter.WriteInt32(sentFriendInviteCount, writer);
		}
	}

	/// <summary>
	/// Merges into the given object when one is passed; repeated fields append to existing lists
	/// and nested messages are read into existing sub-objects.
	/// </summary>
	private static AuthResponseData Read(AuthResponseData value, ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				value = new AuthResponseData();
				ProtoReader.NoteObject(value, reader);
			}
			SubItemToken token;
			switch (fieldNumber)
			{
			case 1:
				value.ID = reader.ReadInt64();
				break;
			case 2:
				value.Teeth = reader.ReadInt32();
				break;
			case 3:
			{
				List<SharedFriend> original = value.Friends;
				List<SharedFriend> friends = original ?? new List<SharedFriend>();
				fieldNumber = reader.FieldNumber;
				do
				{
					token = ProtoReader.StartSubItem(reader);
					SharedFriend item = Read((SharedFriend)null, reader);
					ProtoReader.EndSubItem(token, reader);
					friends.Add(item);
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				if (original != friends)
				{
					value.Friends = friends;
				}
				break;
			}
			case 4:
			{
				List<long> original = value.InvitedUsers;
				List<long> invitedUsers = original ?? new List<long>();
				// A length-delimited wire type means a packed run: for three ids, unpacked input
				// carries three field 4 headers each with a varint, while packed input carries one
				// field 4 header, a byte length, then three varints read until HasSubValue reports
				// the run is exhausted.
				if (reader.WireType != WireType.String)
				{
					fieldNumber = reader.FieldNumber;
					do
					{
						invitedUsers.Add(reader.ReadInt64());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else
				{
					token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						invitedUsers.Add(reader.ReadInt64());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				if (original != invitedUsers)
				{
					value.InvitedUsers = invitedUsers;
				}
				break;
			}
			case 5:
			{
				// The current ChickenHouse is passed in so its nested Read can merge into it; the
				// property is replaced only by a non-null result.
				SharedChickenHouse existing = value.ChickenHouse;
				token = ProtoReader.StartSubItem(reader);
				SharedChickenHouse chickenHouse = Read(existing, reader);
				ProtoReader.EndSubItem(token, reader);
				if (chickenHouse != null)
				{
					value.ChickenHouse = chickenHouse;
				}
				break;
			}
			case 6:
			{
				string text = reader.ReadString();
				// Guards DateNow against being overwritten with null.
				if (text != null)
				{
					value.DateNow = text;
				}
				break;
			}
			case 7:
				value.SentFriendInviteTaken = reader.ReadInt32();
				break;
			case 8:
			{
				// Same merge pattern as field 5, here for CData.
				ContentData existing = value.CData;
				token = ProtoReader.StartSubItem(reader);
				ContentData cData = Read(existing, reader);
				ProtoReader.EndSubItem(token, reader);
				if (cData != null)
				{
					value.CData = cData;
				}
				break;
			}
			case 9:
			{
				// Gifts follow the adjacent-run pattern of field 3, appending to any existing
				// list.
				List<SharedGift> original = value.Gifts;
				List<SharedGift> gifts = original ?? new List<SharedGift>();
				fieldNumber = reader.FieldNumber;
				do
				{
					token = ProtoReader.StartSubItem(reader);
					SharedGift item = Read((SharedGift)null, reader);
					ProtoReader.EndSubItem(token, reader);
					gifts.Add(item);
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				if (original != gifts)
				{
					value.Gifts = gifts;
				}
				break;
			}
			case 10:
			{
				// Same merge pattern as field 5, here for Collections.
				SharedCollectionsField existing = value.Collections;
				token = ProtoReader.StartSubItem(reader);
				SharedCollectionsField collections = Read(existing, reader);
				ProtoReader.EndSubItem(token, reader);
				if (collections != null)
				{
					value.Collections = collections;
				}
				break;
			}
			case 11:
			{
				// Items follow the adjacent-run pattern of field 3, appending to any existing
				// list.
				List<SharedInventoryItem> original = value.Items;
				List<SharedInventoryItem> items = original ?? new List<SharedInventoryItem>();
				fieldNumber = reader.FieldNumber;
				do
				{
					token = ProtoReader.StartSubItem(reader);
					SharedInventoryItem item = Read((SharedInventoryItem)null, reader);
					ProtoReader.EndSubItem(token, reader);
					items.Add(item);
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				if (original != items)
				{
					value.Items = items;
				}
				break;
			}
			case 12:
				value.SentFriendInviteCount = reader.ReadInt32();
				break;
			default:
				reader.SkipField();
				break;
			}
		}
		// With no fields present, a fresh AuthResponseData is returned, not null.
		if (value == null)
		{
			value = new AuthResponseData();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	private static void Write(FriendInviteResultData value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(FriendInviteResultData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(FriendInviteResultData), value.GetType());
		}
		List<long> sentTo = value.SentTo;
		if (sentTo != null)
		{
			// Recipients are written unpacked, one field 1 header per id.
			foreach (long recipient in sentTo)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt64(recipient, writer);
			}
		}
		int sentInviteCount = value.SentInviteCount;
		// A zero SentInviteCount is omitted.
		if (sentInviteCount != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(sentInviteCount, writer);
		}
	}

	private static FriendInviteResultData Read(FriendInviteResultData value, ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				value = new FriendInviteResultData();
				ProtoReader.NoteObject(value, reader);
			}
			switch (fieldNumber)
			{
			case 1:
			{
				List<long> original = value.SentTo;
				List<long> sentTo = original ?? new List<long>();
				// Reads SentTo in either unpacked or packed form, as field 4 of the auth response
				// does, appending to any existing list.
				if (reader.WireType != WireType.String)
				{
					fieldNumber = reader.FieldNumber;
					do
					{
						sentTo.Add(reader.ReadInt64());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Variant, reader))
					{
						sentTo.Add(reader.ReadInt64());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				// SentTo is assigned only when a new list was created.
				if (original != sentTo)
				{
					value.SentTo = sentTo;
				}
				break;
			}
			case 2:
				value.SentInviteCount = reader.ReadInt32();
				break;
			default:
				reader.SkipField();
				break;
			}
		}
		// An empty payload still produces a registered FriendInviteResultData instead of null.
		if (value == null)
		{
			value = new FriendInviteResultData();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}
}
