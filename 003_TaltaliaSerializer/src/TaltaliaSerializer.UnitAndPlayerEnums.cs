/*
 * Converts game enumerations and two kinds of dictionary entries to and from protobuf-net wire
 * data, as overloads on the hand-written TypeModel. Each enum Write method emits a field-1 varint
 * header and then the member's number, and throws for any value outside its list of members. Each
 * enum Read method reads only the number and maps it back to a member, so the caller must already
 * have consumed the field header. The key/value Write methods lay out an entry as field 1 (key)
 * and field 2 (value). The int-to-SharedServerUnit entry also has a Read counterpart, which merges
 * the wire fields into the pair it is given.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using taltalia.model;
using taltalia.enums;

public sealed partial class TaltaliaSerializer : TypeModel
{
	/// <summary>
	/// Writes a SummonType as field 1. Each case writes the member's own numeric value, so for
	/// defined members the output equals a plain cast; the switch exists to reject numbers that
	/// name no member.
	/// </summary>
	private static void Write(taltalia.enums.SummonType value, ProtoWriter dest)
	{
		// The header goes out before the value is checked, so an undefined value throws only after
		// field 1's header is already in the stream.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
		case taltalia.enums.SummonType.Unit:
			ProtoWriter.WriteInt32((int)taltalia.enums.SummonType.Unit, dest);
			break;
		case taltalia.enums.SummonType.Pet:
			ProtoWriter.WriteInt32((int)taltalia.enums.SummonType.Pet, dest);
			break;
		default:
			// Any number cast to SummonType that is not Unit or Pet, for example (SummonType)7,
			// ends here and raises an exception instead of writing a raw number.
			ProtoWriter.ThrowEnumException(dest, value);
			break;
		}
	}

	/// <summary>
	/// The value argument is never read; it only selects this overload. The reader must be
	/// positioned on field 1's value, with its header already read, because only ReadInt32 is
	/// called here.
	/// </summary>
	private static taltalia.enums.SummonType Read(taltalia.enums.SummonType value, ProtoReader source)
	{
		// Starting from default keeps result definitely assigned for the compiler, since the
		// default branch only calls a method and then breaks.
		taltalia.enums.SummonType result = default(taltalia.enums.SummonType);
		int wireValue = source.ReadInt32();
		switch (wireValue)
		{
		// Wire 0 maps to Unit and wire 1 to Pet; these literals must equal the enum values Write
		// casts for a value to round-trip unchanged.
		case 0:
			result = taltalia.enums.SummonType.Unit;
			break;
		case 1:
			result = taltalia.enums.SummonType.Pet;
			break;
		default:
			source.ThrowEnumException(typeof(taltalia.enums.SummonType), wireValue);
			break;
		}
		return result;
	}

	/// <summary>
	/// Writes a FieldTurnType as field 1 with the same pattern: Turn and Collector are written by
	/// their enum values, and anything else throws after the header.
	/// </summary>
	private static void Write(taltalia.enums.FieldTurnType value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
		case taltalia.enums.FieldTurnType.Turn:
			ProtoWriter.WriteInt32((int)taltalia.enums.FieldTurnType.Turn, dest);
			break;
		case taltalia.enums.FieldTurnType.Collector:
			ProtoWriter.WriteInt32((int)taltalia.enums.FieldTurnType.Collector, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, value);
			break;
		}
	}

	/// <summary>
	/// Maps wire 0 to Turn and wire 1 to Collector; any other number, such as 2, throws. The value
	/// argument only picks the overload.
	/// </summary>
	private static taltalia.enums.FieldTurnType Read(taltalia.enums.FieldTurnType value, ProtoReader source)
	{
		taltalia.enums.FieldTurnType result = default(taltalia.enums.FieldTurnType);
		int wireValue = source.ReadInt32();
		switch (wireValue)
		{
		case 0:
			result = taltalia.enums.FieldTurnType.Turn;
			break;
		case 1:
			result = taltalia.enums.FieldTurnType.Collector;
			break;
		default:
			source.ThrowEnumException(typeof(taltalia.enums.FieldTurnType), wireValue);
			break;
		}
		return result;
	}

	/// <summary>
	/// Writes a PlayerStatus as field 1; only the four listed members pass, and any other value
	/// throws after the header is written.
	/// </summary>
	private static void Write(taltalia.enums.PlayerStatus value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
		case taltalia.enums.PlayerStatus.ALREADY_JOINED_POOL:
			ProtoWriter.WriteInt32((int)taltalia.enums.PlayerStatus.ALREADY_JOINED_POOL, dest);
			break;
		case taltalia.enums.PlayerStatus.JOINED_POOL:
			ProtoWriter.WriteInt32((int)taltalia.enums.PlayerStatus.JOINED_POOL, dest);
			break;
		case taltalia.enums.PlayerStatus.LEAVED_POOL:
			ProtoWriter.WriteInt32((int)taltalia.enums.PlayerStatus.LEAVED_POOL, dest);
			break;
		case taltalia.enums.PlayerStatus.ADMIN_CLEARED_ALL_FRIEND_INVITES:
			ProtoWriter.WriteInt32((int)taltalia.enums.PlayerStatus.ADMIN_CLEARED_ALL_FRIEND_INVITES, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, value);
			break;
		}
	}

	/// <summary>
	/// Reads the status number for an already-read field header; the value argument is unused.
	/// </summary>
	private static taltalia.enums.PlayerStatus Read(taltalia.enums.PlayerStatus value, ProtoReader source)
	{
		taltalia.enums.PlayerStatus result = default(taltalia.enums.PlayerStatus);
		int wireValue = source.ReadInt32();
		// Accepted wire numbers start at 1, so wire 0 is rejected here with an exception; for
		// example wire 3 yields LEAVED_POOL and wire 5 throws.
		switch (wireValue)
		{
		case 1:
			result = taltalia.enums.PlayerStatus.ALREADY_JOINED_POOL;
			break;
		case 2:
			result = taltalia.enums.PlayerStatus.JOINED_POOL;
			break;
		case 3:
			result = taltalia.enums.PlayerStatus.LEAVED_POOL;
			break;
		case 4:
			result = taltalia.enums.PlayerStatus.ADMIN_CLEARED_ALL_FRIEND_INVITES;
			break;
		default:
			source.ThrowEnumException(typeof(taltalia.enums.PlayerStatus), wireValue);
			break;
		}
		return result;
	}

	/// <summary>
	/// Writes an ErrorCode as field 1. Each of the 32 listed members is written by its own numeric
	/// value; any undefined value throws once the header is already out.
	/// </summary>
	private static void Write(taltalia.enums.ErrorCode value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
		case taltalia.enums.ErrorCode.NOT_AUTHED:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.NOT_AUTHED, dest);
			break;
		case taltalia.enums.ErrorCode.NO_ACTIVE_GAME_FOUND:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.NO_ACTIVE_GAME_FOUND, dest);
			break;
		case taltalia.enums.ErrorCode.NOT_YOUR_TURN:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.NOT_YOUR_TURN, dest);
			break;
		case taltalia.enums.ErrorCode.REQUEST_IS_UNKNOWN:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.REQUEST_IS_UNKNOWN, dest);
			break;
		case taltalia.enums.ErrorCode.NO_CELLS_SELECTED:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.NO_CELLS_SELECTED, dest);
			break;
		case taltalia.enums.ErrorCode.CELL_SELECTION_FAILED:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.CELL_SELECTION_FAILED, dest);
			break;
		case taltalia.enums.ErrorCode.ALREADY_POSTED_EGG:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ALREADY_POSTED_EGG, dest);
			break;
		case taltalia.enums.ErrorCode.REWARD_IS_AREADY_TAKEN:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.REWARD_IS_AREADY_TAKEN, dest);
			break;
		case taltalia.enums.ErrorCode.NO_REWARD_AVAIL:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.NO_REWARD_AVAIL, dest);
			break;
		case taltalia.enums.ErrorCode.TEMPLATE_NOT_FOUND:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.TEMPLATE_NOT_FOUND, dest);
			break;
		case taltalia.enums.ErrorCode.NOT_ENOUGHT_CHIPS:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.NOT_ENOUGHT_CHIPS, dest);
			break;
		case taltalia.enums.ErrorCode.ARMY_REQUIRED:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ARMY_REQUIRED, dest);
			break;
		case taltalia.enums.ErrorCode.UNIT_COUNT_ZERO:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.UNIT_COUNT_ZERO, dest);
			break;
		case taltalia.enums.ErrorCode.ACTION_BLOCKED:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ACTION_BLOCKED, dest);
			break;
		case taltalia.enums.ErrorCode.GIFT_NOT_FOUND:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.GIFT_NOT_FOUND, dest);
			break;
		case taltalia.enums.ErrorCode.NO_RUNE_OF_SPEED:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.NO_RUNE_OF_SPEED, dest);
			break;
		case taltalia.enums.ErrorCode.NO_ITEMS:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.NO_ITEMS, dest);
			break;
		case taltalia.enums.ErrorCode.CONTENT_ERROR:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.CONTENT_ERROR, dest);
			break;
		case taltalia.enums.ErrorCode.ATTACKER_IS_DEAD:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ATTACKER_IS_DEAD, dest);
			break;
		case taltalia.enums.ErrorCode.TARGET_IS_DEAD:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.TARGET_IS_DEAD, dest);
			break;
		case taltalia.enums.ErrorCode.RANK_REWARD_IS_TAKEN:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.RANK_REWARD_IS_TAKEN, dest);
			break;
		case taltalia.enums.ErrorCode.RANK_REWARD_NOT_AVAIL_FOR_YOU:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.RANK_REWARD_NOT_AVAIL_FOR_YOU, dest);
			break;
		case taltalia.enums.ErrorCode.NO_SKILL:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.NO_SKILL, dest);
			break;
		case taltalia.enums.ErrorCode.NO_SKILL_LOGIC:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.NO_SKILL_LOGIC, dest);
			break;
		case taltalia.enums.ErrorCode.SKILL_LOGIC_NOT_AVAIL:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.SKILL_LOGIC_NOT_AVAIL, dest);
			break;
		case taltalia.enums.ErrorCode.SKILL_EMPTY_TARGETS:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.SKILL_EMPTY_TARGETS, dest);
			break;
		case taltalia.enums.ErrorCode.NO_HERO:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.NO_HERO, dest);
			break;
		case taltalia.enums.ErrorCode.EFFECT_IS_NOT_ACTIVE:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.EFFECT_IS_NOT_ACTIVE, dest);
			break;
		case taltalia.enums.ErrorCode.TRAP_IS_ALREADY_SET:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.TRAP_IS_ALREADY_SET, dest);
			break;
		case taltalia.enums.ErrorCode.PET_SUMMONED:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.PET_SUMMONED, dest);
			break;
		case taltalia.enums.ErrorCode.NO_TUNNEL:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.NO_TUNNEL, dest);
			break;
		case taltalia.enums.ErrorCode.ARENA_NOT_FOUND:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ARENA_NOT_FOUND, dest);
			break;
		// Reached by any ErrorCode number not listed above, so adding a member to the enum
		// requires a case here, or writing it throws.
		default:
			ProtoWriter.ThrowEnumException(dest, value);
			break;
		}
	}

	/// <summary>
	/// Maps wire numbers 1 through 32 to ErrorCode members in order; the value argument only
	/// selects the overload.
	/// </summary>
	private static taltalia.enums.ErrorCode Read(taltalia.enums.ErrorCode value, ProtoReader source)
	{
		taltalia.enums.ErrorCode result = default(taltalia.enums.ErrorCode);
		int wireValue = source.ReadInt32();
		// The accepted range is contiguous from 1 to 32: wire 11 gives NOT_ENOUGHT_CHIPS, while 0
		// or 33 reach the default branch and throw.
		switch (wireValue)
		{
		case 1:
			result = taltalia.enums.ErrorCode.NOT_AUTHED;
			break;
		case 2:
			result = taltalia.enums.ErrorCode.NO_ACTIVE_GAME_FOUND;
			break;
		case 3:
			result = taltalia.enums.ErrorCode.NOT_YOUR_TURN;
			break;
		case 4:
			result = taltalia.enums.ErrorCode.REQUEST_IS_UNKNOWN;
			break;
		case 5:
			result = taltalia.enums.ErrorCode.NO_CELLS_SELECTED;
			break;
		case 6:
			result = taltalia.enums.ErrorCode.CELL_SELECTION_FAILED;
			break;
		case 7:
			result = taltalia.enums.ErrorCode.ALREADY_POSTED_EGG;
			break;
		case 8:
			result = taltalia.enums.ErrorCode.REWARD_IS_AREADY_TAKEN;
			break;
		case 9:
			result = taltalia.enums.ErrorCode.NO_REWARD_AVAIL;
			break;
		case 10:
			result = taltalia.enums.ErrorCode.TEMPLATE_NOT_FOUND;
			break;
		case 11:
			result = taltalia.enums.ErrorCode.NOT_ENOUGHT_CHIPS;
			break;
		case 12:
			result = taltalia.enums.ErrorCode.ARMY_REQUIRED;
			break;
		case 13:
			result = taltalia.enums.ErrorCode.UNIT_COUNT_ZERO;
			break;
		case 14:
			result = taltalia.enums.ErrorCode.ACTION_BLOCKED;
			break;
		case 15:
			result = taltalia.enums.ErrorCode.GIFT_NOT_FOUND;
			break;
		case 16:
			result = taltalia.enums.ErrorCode.NO_RUNE_OF_SPEED;
			break;
		case 17:
			result = taltalia.enums.ErrorCode.NO_ITEMS;
			break;
		case 18:
			result = taltalia.enums.ErrorCode.CONTENT_ERROR;
			break;
		case 19:
			result = taltalia.enums.ErrorCode.ATTACKER_IS_DEAD;
			break;
		case 20:
			result = taltalia.enums.ErrorCode.TARGET_IS_DEAD;
			break;
		case 21:
			result = taltalia.enums.ErrorCode.RANK_REWARD_IS_TAKEN;
			break;
		case 22:
			result = taltalia.enums.ErrorCode.RANK_REWARD_NOT_AVAIL_FOR_YOU;
			break;
		case 23:
			result = taltalia.enums.ErrorCode.NO_SKILL;
			break;
		case 24:
			result = taltalia.enums.ErrorCode.NO_SKILL_LOGIC;
			break;
		case 25:
			result = taltalia.enums.ErrorCode.SKILL_LOGIC_NOT_AVAIL;
			break;
		case 26:
			result = taltalia.enums.ErrorCode.SKILL_EMPTY_TARGETS;
			break;
		case 27:
			result = taltalia.enums.ErrorCode.NO_HERO;
			break;
		case 28:
			result = taltalia.enums.ErrorCode.EFFECT_IS_NOT_ACTIVE;
			break;
		case 29:
			result = taltalia.enums.ErrorCode.TRAP_IS_ALREADY_SET;
			break;
		case 30:
			result = taltalia.enums.ErrorCode.PET_SUMMONED;
			break;
		case 31:
			result = taltalia.enums.ErrorCode.NO_TUNNEL;
			break;
		case 32:
			result = taltalia.enums.ErrorCode.ARENA_NOT_FOUND;
			break;
		default:
			source.ThrowEnumException(typeof(taltalia.enums.ErrorCode), wireValue);
			break;
		}
		return result;
	}

	/// <summary>
	/// Writes an ArenaUnitType as field 1; the seven listed members are written by their enum
	/// values, and any other value throws.
	/// </summary>
	private static void Write(taltalia.enums.ArenaUnitType value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
		case taltalia.enums.ArenaUnitType.UNIT:
			ProtoWriter.WriteInt32((int)taltalia.enums.ArenaUnitType.UNIT, dest);
			break;
		case taltalia.enums.ArenaUnitType.GATE:
			ProtoWriter.WriteInt32((int)taltalia.enums.ArenaUnitType.GATE, dest);
			break;
		case taltalia.enums.ArenaUnitType.HERO:
			ProtoWriter.WriteInt32((int)taltalia.enums.ArenaUnitType.HERO, dest);
			break;
		case taltalia.enums.ArenaUnitType.PET:
			ProtoWriter.WriteInt32((int)taltalia.enums.ArenaUnitType.PET, dest);
			break;
		case taltalia.enums.ArenaUnitType.BOSS:
			ProtoWriter.WriteInt32((int)taltalia.enums.ArenaUnitType.BOSS, dest);
			break;
		case taltalia.enums.ArenaUnitType.CHEST:
			ProtoWriter.WriteInt32((int)taltalia.enums.ArenaUnitType.CHEST, dest);
			break;
		case taltalia.enums.ArenaUnitType.CLOUD:
			ProtoWriter.WriteInt32((int)taltalia.enums.ArenaUnitType.CLOUD, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, value);
			break;
		}
	}

	/// <summary>
	/// Maps wire numbers 0 through 6 to ArenaUnitType members, for example 4 to BOSS; 7 or a
	/// negative number throws.
	/// </summary>
	private static taltalia.enums.ArenaUnitType Read(taltalia.enums.ArenaUnitType value, ProtoReader source)
	{
		taltalia.enums.ArenaUnitType result = default(taltalia.enums.ArenaUnitType);
		int wireValue = source.ReadInt32();
		switch (wireValue)
		{
		case 0:
			result = taltalia.enums.ArenaUnitType.UNIT;
			break;
		case 1:
			result = taltalia.enums.ArenaUnitType.GATE;
			break;
		case 2:
			result = taltalia.enums.ArenaUnitType.HERO;
			break;
		case 3:
			result = taltalia.enums.ArenaUnitType.PET;
			break;
		case 4:
			result = taltalia.enums.ArenaUnitType.BOSS;
			break;
		case 5:
			result = taltalia.enums.ArenaUnitType.CHEST;
			break;
		case 6:
			result = taltalia.enums.ArenaUnitType.CLOUD;
			break;
		default:
			source.ThrowEnumException(typeof(taltalia.enums.ArenaUnitType), wireValue);
			break;
		}
		return result;
	}

	/// <summary>
	/// Writes a UnitStateType as field 1 for the five listed states; any other value throws after
	/// the header.
	/// </summary>
	private static void Write(taltalia.enums.UnitStateType value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
		case taltalia.enums.UnitStateType.NORMAL:
			ProtoWriter.WriteInt32((int)taltalia.enums.UnitStateType.NORMAL, dest);
			break;
		case taltalia.enums.UnitStateType.STUNNED:
			ProtoWriter.WriteInt32((int)taltalia.enums.UnitStateType.STUNNED, dest);
			break;
		case taltalia.enums.UnitStateType.MICE:
			ProtoWriter.WriteInt32((int)taltalia.enums.UnitStateType.MICE, dest);
			break;
		case taltalia.enums.UnitStateType.CHEESE:
			ProtoWriter.WriteInt32((int)taltalia.enums.UnitStateType.CHEESE, dest);
			break;
		case taltalia.enums.UnitStateType.SLEPT:
			ProtoWriter.WriteInt32((int)taltalia.enums.UnitStateType.SLEPT, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, value);
			break;
		}
	}

	/// <summary>
	/// Maps wire 0 through 4 to UnitStateType, with 0 giving NORMAL, which is also the value of
	/// result before the switch; 5 throws.
	/// </summary>
	private static taltalia.enums.UnitStateType Read(taltalia.enums.UnitStateType value, ProtoReader source)
	{
		taltalia.enums.UnitStateType result = default(taltalia.enums.UnitStateType);
		int wireValue = source.ReadInt32();
		switch (wireValue)
		{
		case 0:
			result = taltalia.enums.UnitStateType.NORMAL;
			break;
		case 1:
			result = taltalia.enums.UnitStateType.STUNNED;
			break;
		case 2:
			result = taltalia.enums.UnitStateType.MICE;
			break;
		case 3:
			result = taltalia.enums.UnitStateType.CHEESE;
			break;
		case 4:
			result = taltalia.enums.UnitStateType.SLEPT;
			break;
		default:
			source.ThrowEnumException(typeof(taltalia.enums.UnitStateType), wireValue);
			break;
		}
		return result;
	}

	/// <summary>
	/// Encodes one int-to-SharedServerUnit entry as a small message: the key as field 1 and the
	/// unit as a nested, length-delimited field 2.
	/// </summary>
	private static void Write(KeyValuePair<int, SharedServerUnit> kv, ProtoWriter dest)
	{
		int key = kv.Key;
		// The key is written every time, including 0, so a reader always sees field 1 for an entry
		// written here.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32(key, dest);
		SharedServerUnit value = kv.Value;
		// A null unit omits field 2 entirely; when such an entry is read back, the value stays
		// whatever the reader started with.
		if (value != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			// StartSubItem and EndSubItem must bracket exactly the nested Write call; the returned
			// token ties the two together, and the nested bytes written between them form field
			// 2's length-delimited payload.
			SubItemToken token = ProtoWriter.StartSubItem(value, dest);
			Write(value, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
	}

	/// <summary>
	/// Rebuilds an entry from the fields of the current sub-message, starting from the key and
	/// value of the pair passed in, so absent fields keep those starting values.
	/// </summary>
	private static KeyValuePair<int, SharedServerUnit> Read(KeyValuePair<int, SharedServerUnit> kv, ProtoReader source)
	{
		int key = kv.Key;
		SharedServerUnit value = kv.Value;
		int field;
		// ReadFieldHeader returns 0 at the end of the current sub-message, which ends the loop. If
		// field 1 appears twice, the later key wins.
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
				key = source.ReadInt32();
				break;
			case 2:
				// The existing unit, possibly null, is handed to the SharedServerUnit Read
				// overload as the instance to fill.
				SharedServerUnit defaultInstance = value;
				SubItemToken token = ProtoReader.StartSubItem(source);
				SharedServerUnit sharedServerUnit = Read(defaultInstance, source);
				ProtoReader.EndSubItem(token, source);
				// A null result leaves the previous value in place, so only a non-null unit
				// replaces it.
				if (sharedServerUnit != null)
				{
					value = sharedServerUnit;
				}
				break;
			default:
				// Fields other than 1 and 2 are skipped, so entries carrying extra fields still
				// load with just the key and unit.
				source.SkipField();
				break;
			}
		}
		// KeyValuePair has read-only members, so the result is a new pair built from the local key
		// and value.
		kv = new KeyValuePair<int, SharedServerUnit>(key, value);
		return kv;
	}

	/// <summary>
	/// Writes an ItemParamKind as field 1 for the nine listed members, None included; anything else
	/// throws after the header.
	/// </summary>
	private static void Write(taltalia.enums.ItemParamKind value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
		case taltalia.enums.ItemParamKind.None:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.None, dest);
			break;
		case taltalia.enums.ItemParamKind.Attack:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.Attack, dest);
			break;
		case taltalia.enums.ItemParamKind.AttackSpeed:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.AttackSpeed, dest);
			break;
		case taltalia.enums.ItemParamKind.Hp:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.Hp, dest);
			break;
		case taltalia.enums.ItemParamKind.Armor:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.Armor, dest);
			break;
		case taltalia.enums.ItemParamKind.CritChance:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.CritChance, dest);
			break;
		case taltalia.enums.ItemParamKind.Evade:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.Evade, dest);
			break;
		case taltalia.enums.ItemParamKind.CooldownTime:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.CooldownTime, dest);
			break;
		case taltalia.enums.ItemParamKind.Range:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.Range, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, value);
			break;
		}
	}

	/// <summary>
	/// Maps wire 0 through 8 to ItemParamKind, with 0 giving None and 8 giving Range; numbers
	/// outside that range throw. The value argument is unused.
	/// </summary>
	private static taltalia.enums.ItemParamKind Read(taltalia.enums.ItemParamKind value, ProtoReader source)
	{
		taltalia.enums.ItemParamKind result = default(taltalia.enums.ItemParamKind);
		int wireValue = source.ReadInt32();
		switch (wireValue)
		{
		case 0:
			result = taltalia.enums.ItemParamKind.None;
			break;
		case 1:
			result = taltalia.enums.ItemParamKind.Attack;
			break;
		case 2:
			result = taltalia.enums.ItemParamKind.AttackSpeed;
			break;
		case 3:
			result = taltalia.enums.ItemParamKind.Hp;
			break;
		case 4:
			result = taltalia.enums.ItemParamKind.Armor;
			break;
		case 5:
			result = taltalia.enums.ItemParamKind.CritChance;
			break;
		case 6:
			result = taltalia.enums.ItemParamKind.Evade;
			break;
		case 7:
			result = taltalia.enums.ItemParamKind.CooldownTime;
			break;
		case 8:
			result = taltalia.enums.ItemParamKind.Range;
			break;
		default:
			source.ThrowEnumException(typeof(taltalia.enums.ItemParamKind), wireValue);
			break;
		}
		return result;
	}

	/// <summary>
	/// Writes a ChickenType as field 1 for its six listed members; any other value throws once the
	/// header is written.
	/// </summary>
	private static void Write(taltalia.enums.ChickenType value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
		case taltalia.enums.ChickenType.none:
			ProtoWriter.WriteInt32((int)taltalia.enums.ChickenType.none, dest);
			break;
		case taltalia.enums.ChickenType.facebook:
			ProtoWriter.WriteInt32((int)taltalia.enums.ChickenType.facebook, dest);
			break;
		case taltalia.enums.ChickenType.twitter:
			ProtoWriter.WriteInt32((int)taltalia.enums.ChickenType.twitter, dest);
			break;
		case taltalia.enums.ChickenType.instagramm:
			ProtoWriter.WriteInt32((int)taltalia.enums.ChickenType.instagramm, dest);
			break;
		case taltalia.enums.ChickenType.bonus1:
			ProtoWriter.WriteInt32((int)taltalia.enums.ChickenType.bonus1, dest);
			break;
		case taltalia.enums.ChickenType.bonus2:
			ProtoWriter.WriteInt32((int)taltalia.enums.ChickenType.bonus2, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, value);
			break;
		}
	}

	/// <summary>
	/// Maps wire 0 through 5 to ChickenType members, for example 3 to instagramm; any other number
	/// throws.
	/// </summary>
	private static taltalia.enums.ChickenType Read(taltalia.enums.ChickenType value, ProtoReader source)
	{
		taltalia.enums.ChickenType result = default(taltalia.enums.ChickenType);
		int wireValue = source.ReadInt32();
		switch (wireValue)
		{
		case 0:
			result = taltalia.enums.ChickenType.none;
			break;
		case 1:
			result = taltalia.enums.ChickenType.facebook;
			break;
		case 2:
			result = taltalia.enums.ChickenType.twitter;
			break;
		case 3:
			result = taltalia.enums.ChickenType.instagramm;
			break;
		case 4:
			result = taltalia.enums.ChickenType.bonus1;
			break;
		case 5:
			result = taltalia.enums.ChickenType.bonus2;
			break;
		default:
			source.ThrowEnumException(typeof(taltalia.enums.ChickenType), wireValue);
			break;
		}
		return result;
	}

	/// <summary>
	/// Encodes one ChipKind-to-int entry as field 1 (key) and field 2 (count). Unlike the enum
	/// writers above, the key is written as a fixed number from this table rather than cast, so the
	/// wire number does not depend on the enum's declared values.
	/// </summary>
	private static void Write(KeyValuePair<taltalia.enums.ChipKind, int> kv, ProtoWriter dest)
	{
		taltalia.enums.ChipKind key = kv.Key;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (key)
		{
		case taltalia.enums.ChipKind.None:
			// None is written as -1. A negative int32 varint is sign-extended by the protobuf
			// encoding, so this key takes ten bytes on the wire.
			ProtoWriter.WriteInt32(-1, dest);
			break;
		case taltalia.enums.ChipKind.Blue:
			// The plain chip kinds occupy wire numbers 100 through 107, from Blue to Dreaminess.
			ProtoWriter.WriteInt32(100, dest);
			break;
		case taltalia.enums.ChipKind.Green:
			ProtoWriter.WriteInt32(101, dest);
			break;
		case taltalia.enums.ChipKind.Purple:
			ProtoWriter.WriteInt32(102, dest);
			break;
		case taltalia.enums.ChipKind.Red:
			ProtoWriter.WriteInt32(103, dest);
			break;
		case taltalia.enums.ChipKind.RedSpecial:
			ProtoWriter.WriteInt32(104, dest);
			break;
		case taltalia.enums.ChipKind.Empty:
			ProtoWriter.WriteInt32(105, dest);
			break;
		case taltalia.enums.ChipKind.Chest:
			ProtoWriter.WriteInt32(106, dest);
			break;
		case taltalia.enums.ChipKind.Dreaminess:
			ProtoWriter.WriteInt32(107, dest);
			break;
		case taltalia.enums.ChipKind.Arrow:
			// The special and bonus kinds occupy wire numbers 201 through 213, for example Hammer
			// as 204 and LightningToUnit as 213; no member uses 108 through 200.
			ProtoWriter.WriteInt32(201, dest);
			break;
		case taltalia.enums.ChipKind.Bomb:
			ProtoWriter.WriteInt32(202, dest);
			break;
		case taltalia.enums.ChipKind.Lightning:
			ProtoWriter.WriteInt32(203, dest);
			break;
		case taltalia.enums.ChipKind.Hammer:
			ProtoWriter.WriteInt32(204, dest);
			break;
		case taltalia.enums.ChipKind.BlueBonus:
			ProtoWriter.WriteInt32(205, dest);
			break;
		case taltalia.enums.ChipKind.GreenBonus:
			ProtoWriter.WriteInt32(206, dest);
			break;
		case taltalia.enums.ChipKind.PurpleBonus:
			ProtoWriter.WriteInt32(207, dest);
			break;
		case taltalia.enums.ChipKind.RedBonus:
			ProtoWriter.WriteInt32(208, dest);
			break;
		case taltalia.enums.ChipKind.HelmetBonus:
			ProtoWriter.WriteInt32(209, dest);
			break;
		case taltalia.enums.ChipKind.PipeBonus:
			ProtoWriter.WriteInt32(210, dest);
			break;
		case taltalia.enums.ChipKind.BonusDreaminess:
			ProtoWriter.WriteInt32(211, dest);
			break;
		case taltalia.enums.ChipKind.BonusChest:
			ProtoWriter.WriteInt32(212, dest);
			break;
		case taltalia.enums.ChipKind.LightningToUnit:
			ProtoWriter.WriteInt32(213, dest);
			break;
		default:
			// A ChipKind value not listed above throws here, after field 1's header is written and
			// before any count is written.
			ProtoWriter.ThrowEnumException(dest, key);
			break;
		}
		// The count is always written as field 2, including 0; for example (Red, 3) produces field
		// 1 = 103 and field 2 = 3.
		int value = kv.Value;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteInt32(value, dest);
	}
}
