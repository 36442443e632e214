using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using taltalia.model;
using taltalia.enums;

public sealed partial class TaltaliaSerializer : TypeModel
{
	private static void Write(taltalia.enums.SummonType value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
		case taltalia.enums.SummonType.Calm:
			ProtoWriter.WriteInt32((int)taltalia.enums.SummonType.Calm, dest);
			break;
		case taltalia.enums.SummonType.Rage:
			ProtoWriter.WriteInt32((int)taltalia.enums.SummonType.Rage, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, value);
			break;
		}
	}

	private static taltalia.enums.SummonType Read(taltalia.enums.SummonType value, ProtoReader source)
	{
		taltalia.enums.SummonType result = default(taltalia.enums.SummonType);
		int wireValue = source.ReadInt32();
		switch (wireValue)
		{
		case 0:
			result = taltalia.enums.SummonType.Calm;
			break;
		case 1:
			result = taltalia.enums.SummonType.Rage;
			break;
		default:
			source.ThrowEnumException(typeof(taltalia.enums.SummonType), wireValue);
			break;
		}
		return result;
	}

	private static void Write(taltalia.enums.FieldTurnType value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
		case taltalia.enums.FieldTurnType.SelfTurn:
			ProtoWriter.WriteInt32((int)taltalia.enums.FieldTurnType.SelfTurn, dest);
			break;
		case taltalia.enums.FieldTurnType.OpponentTurn:
			ProtoWriter.WriteInt32((int)taltalia.enums.FieldTurnType.OpponentTurn, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, value);
			break;
		}
	}

	private static taltalia.enums.FieldTurnType Read(taltalia.enums.FieldTurnType value, ProtoReader source)
	{
		taltalia.enums.FieldTurnType result = default(taltalia.enums.FieldTurnType);
		int wireValue = source.ReadInt32();
		switch (wireValue)
		{
		case 0:
			result = taltalia.enums.FieldTurnType.SelfTurn;
			break;
		case 1:
			result = taltalia.enums.FieldTurnType.OpponentTurn;
			break;
		default:
			source.ThrowEnumException(typeof(taltalia.enums.FieldTurnType), wireValue);
			break;
		}
		return result;
	}

	private static void Write(taltalia.enums.PlayerStatus value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
		case taltalia.enums.PlayerStatus.Lost:
			ProtoWriter.WriteInt32((int)taltalia.enums.PlayerStatus.Lost, dest);
			break;
		case taltalia.enums.PlayerStatus.Won:
			ProtoWriter.WriteInt32((int)taltalia.enums.PlayerStatus.Won, dest);
			break;
		case taltalia.enums.PlayerStatus.Draw:
			ProtoWriter.WriteInt32((int)taltalia.enums.PlayerStatus.Draw, dest);
			break;
		case taltalia.enums.PlayerStatus.Inactive:
			ProtoWriter.WriteInt32((int)taltalia.enums.PlayerStatus.Inactive, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, value);
			break;
		}
	}

	private static taltalia.enums.PlayerStatus Read(taltalia.enums.PlayerStatus value, ProtoReader source)
	{
		taltalia.enums.PlayerStatus result = default(taltalia.enums.PlayerStatus);
		int wireValue = source.ReadInt32();
		switch (wireValue)
		{
		case 1:
			result = taltalia.enums.PlayerStatus.Lost;
			break;
		case 2:
			result = taltalia.enums.PlayerStatus.Won;
			break;
		case 3:
			result = taltalia.enums.PlayerStatus.Draw;
			break;
		case 4:
			result = taltalia.enums.PlayerStatus.Inactive;
			break;
		default:
			source.ThrowEnumException(typeof(taltalia.enums.PlayerStatus), wireValue);
			break;
		}
		return result;
	}

	private static void Write(taltalia.enums.ErrorCode value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
		case taltalia.enums.ErrorCode.OPERATION_NOT_PERMITTED:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.OPERATION_NOT_PERMITTED, dest);
			break;
		case taltalia.enums.ErrorCode.OPERATION_INVALID:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.OPERATION_INVALID, dest);
			break;
		case taltalia.enums.ErrorCode.UNEXPECTED_DISCONNECT:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.UNEXPECTED_DISCONNECT, dest);
			break;
		case taltalia.enums.ErrorCode.GAME_BEYOND_PERIOD_OF_WAITING_FOR_TURN:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.GAME_BEYOND_PERIOD_OF_WAITING_FOR_TURN, dest);
			break;
		case taltalia.enums.ErrorCode.GAME_RETREAT:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.GAME_RETREAT, dest);
			break;
		case taltalia.enums.ErrorCode.ANOTHER_GAME_ALREADY_ACTIVE_PLAYER:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ANOTHER_GAME_ALREADY_ACTIVE_PLAYER, dest);
			break;
		case taltalia.enums.ErrorCode.GAME_IS_ALREADY_STARTED:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.GAME_IS_ALREADY_STARTED, dest);
			break;
		case taltalia.enums.ErrorCode.GAME_HAS_NOT_STARTED_YET:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.GAME_HAS_NOT_STARTED_YET, dest);
			break;
		case taltalia.enums.ErrorCode.PLAYER_IS_NOT_READY:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.PLAYER_IS_NOT_READY, dest);
			break;
		case taltalia.enums.ErrorCode.ROOM_NOT_FOUND:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ROOM_NOT_FOUND, dest);
			break;
		case taltalia.enums.ErrorCode.ROOM_ALREADY_EXISTS:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ROOM_ALREADY_EXISTS, dest);
			break;
		case taltalia.enums.ErrorCode.ROOM_IS_FULL:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ROOM_IS_FULL, dest);
			break;
		case taltalia.enums.ErrorCode.ROOM_ALREADY_LOCKED:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ROOM_ALREADY_LOCKED, dest);
			break;
		case taltalia.enums.ErrorCode.ROOM_PLAYERS_COUNT_MUST_BE_AT_2X_LEVEL:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ROOM_PLAYERS_COUNT_MUST_BE_AT_2X_LEVEL, dest);
			break;
		case taltalia.enums.ErrorCode.ROOM_ROOM_NOT_IS_FULL:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ROOM_ROOM_NOT_IS_FULL, dest);
			break;
		case taltalia.enums.ErrorCode.ROOM_PLAYER_NOT_FOUND:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ROOM_PLAYER_NOT_FOUND, dest);
			break;
		case taltalia.enums.ErrorCode.PLAYER_NOT_FOUND:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.PLAYER_NOT_FOUND, dest);
			break;
		case taltalia.enums.ErrorCode.PLAYER_IS_NOT_AUTHORIZED:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.PLAYER_IS_NOT_AUTHORIZED, dest);
			break;
		case taltalia.enums.ErrorCode.PLAYER_SLOT_EXCEEDED:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.PLAYER_SLOT_EXCEEDED, dest);
			break;
		case taltalia.enums.ErrorCode.CARD_NOT_FOUND:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.CARD_NOT_FOUND, dest);
			break;
		case taltalia.enums.ErrorCode.CARD_UNLOAD_FAIL:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.CARD_UNLOAD_FAIL, dest);
			break;
		case taltalia.enums.ErrorCode.RATING_NOT_FOUND:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.RATING_NOT_FOUND, dest);
			break;
		case taltalia.enums.ErrorCode.OPPONENT_NOT_FOUND:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.OPPONENT_NOT_FOUND, dest);
			break;
		case taltalia.enums.ErrorCode.ARENA_NOT_LOADED:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ARENA_NOT_LOADED, dest);
			break;
		case taltalia.enums.ErrorCode.ARENA_IS_BASE:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ARENA_IS_BASE, dest);
			break;
		case taltalia.enums.ErrorCode.ARENA_ALREADY_EXISTS:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ARENA_ALREADY_EXISTS, dest);
			break;
		case taltalia.enums.ErrorCode.ARENA_UPGRADE_ACTION_ALREADY_ACTIVE:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ARENA_UPGRADE_ACTION_ALREADY_ACTIVE, dest);
			break;
		case taltalia.enums.ErrorCode.ARENA_IS_MAX_LVL:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ARENA_IS_MAX_LVL, dest);
			break;
		case taltalia.enums.ErrorCode.SYSTEM_IS_BUSY:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.SYSTEM_IS_BUSY, dest);
			break;
		case taltalia.enums.ErrorCode.ITEM_NOT_FOUND:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.ITEM_NOT_FOUND, dest);
			break;
		case taltalia.enums.ErrorCode.NOT_ENOUGH_RESOURCES:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.NOT_ENOUGH_RESOURCES, dest);
			break;
		case taltalia.enums.ErrorCode.UNKNOWN_ERROR:
			ProtoWriter.WriteInt32((int)taltalia.enums.ErrorCode.UNKNOWN_ERROR, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, value);
			break;
		}
	}

	private static taltalia.enums.ErrorCode Read(taltalia.enums.ErrorCode value, ProtoReader source)
	{
		taltalia.enums.ErrorCode result = default(taltalia.enums.ErrorCode);
		int wireValue = source.ReadInt32();
		switch (wireValue)
		{
		case 1:
			result = taltalia.enums.ErrorCode.OPERATION_NOT_PERMITTED;
			break;
		case 2:
			result = taltalia.enums.ErrorCode.OPERATION_INVALID;
			break;
		case 3:
			result = taltalia.enums.ErrorCode.UNEXPECTED_DISCONNECT;
			break;
		case 4:
			result = taltalia.enums.ErrorCode.GAME_BEYOND_PERIOD_OF_WAITING_FOR_TURN;
			break;
		case 5:
			result = taltalia.enums.ErrorCode.GAME_RETREAT;
			break;
		case 6:
			result = taltalia.enums.ErrorCode.ANOTHER_GAME_ALREADY_ACTIVE_PLAYER;
			break;
		case 7:
			result = taltalia.enums.ErrorCode.GAME_IS_ALREADY_STARTED;
			break;
		case 8:
			result = taltalia.enums.ErrorCode.GAME_HAS_NOT_STARTED_YET;
			break;
		case 9:
			result = taltalia.enums.ErrorCode.PLAYER_IS_NOT_READY;
			break;
		case 10:
			result = taltalia.enums.ErrorCode.ROOM_NOT_FOUND;
			break;
		case 11:
			result = taltalia.enums.ErrorCode.ROOM_ALREADY_EXISTS;
			break;
		case 12:
			result = taltalia.enums.ErrorCode.ROOM_IS_FULL;
			break;
		case 13:
			result = taltalia.enums.ErrorCode.ROOM_ALREADY_LOCKED;
			break;
		case 14:
			result = taltalia.enums.ErrorCode.ROOM_PLAYERS_COUNT_MUST_BE_AT_2X_LEVEL;
			break;
		case 15:
			result = taltalia.enums.ErrorCode.ROOM_ROOM_NOT_IS_FULL;
			break;
		case 16:
			result = taltalia.enums.ErrorCode.ROOM_PLAYER_NOT_FOUND;
			break;
		case 17:
			result = taltalia.enums.ErrorCode.PLAYER_NOT_FOUND;
			break;
		case 18:
			result = taltalia.enums.ErrorCode.PLAYER_IS_NOT_AUTHORIZED;
			break;
		case 19:
			result = taltalia.enums.ErrorCode.PLAYER_SLOT_EXCEEDED;
			break;
		case 20:
			result = taltalia.enums.ErrorCode.CARD_NOT_FOUND;
			break;
		case 21:
			result = taltalia.enums.ErrorCode.CARD_UNLOAD_FAIL;
			break;
		case 22:
			result = taltalia.enums.ErrorCode.RATING_NOT_FOUND;
			break;
		case 23:
			result = taltalia.enums.ErrorCode.OPPONENT_NOT_FOUND;
			break;
		case 24:
			result = taltalia.enums.ErrorCode.ARENA_NOT_LOADED;
			break;
		case 25:
			result = taltalia.enums.ErrorCode.ARENA_IS_BASE;
			break;
		case 26:
			result = taltalia.enums.ErrorCode.ARENA_ALREADY_EXISTS;
			break;
		case 27:
			result = taltalia.enums.ErrorCode.ARENA_UPGRADE_ACTION_ALREADY_ACTIVE;
			break;
		case 28:
			result = taltalia.enums.ErrorCode.ARENA_IS_MAX_LVL;
			break;
		case 29:
			result = taltalia.enums.ErrorCode.SYSTEM_IS_BUSY;
			break;
		case 30:
			result = taltalia.enums.ErrorCode.ITEM_NOT_FOUND;
			break;
		case 31:
			result = taltalia.enums.ErrorCode.NOT_ENOUGH_RESOURCES;
			break;
		case 32:
			result = taltalia.enums.ErrorCode.UNKNOWN_ERROR;
			break;
		default:
			source.ThrowEnumException(typeof(taltalia.enums.ErrorCode), wireValue);
			break;
		}
		return result;
	}

	private static void Write(taltalia.enums.ArenaUnitType value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
		case taltalia.enums.ArenaUnitType.WORKER:
			ProtoWriter.WriteInt32((int)taltalia.enums.ArenaUnitType.WORKER, dest);
			break;
		case taltalia.enums.ArenaUnitType.CROW:
			ProtoWriter.WriteInt32((int)taltalia.enums.ArenaUnitType.CROW, dest);
			break;
		case taltalia.enums.ArenaUnitType.RABBIT:
			ProtoWriter.WriteInt32((int)taltalia.enums.ArenaUnitType.RABBIT, dest);
			break;
		case taltalia.enums.ArenaUnitType.DOG:
			ProtoWriter.WriteInt32((int)taltalia.enums.ArenaUnitType.DOG, dest);
			break;
		case taltalia.enums.ArenaUnitType.CARD:
			ProtoWriter.WriteInt32((int)taltalia.enums.ArenaUnitType.CARD, dest);
			break;
		case taltalia.enums.ArenaUnitType.SIGN:
			ProtoWriter.WriteInt32((int)taltalia.enums.ArenaUnitType.SIGN, dest);
			break;
		case taltalia.enums.ArenaUnitType.RESOURCE:
			ProtoWriter.WriteInt32((int)taltalia.enums.ArenaUnitType.RESOURCE, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, value);
			break;
		}
	}

	private static taltalia.enums.ArenaUnitType Read(taltalia.enums.ArenaUnitType value, ProtoReader source)
	{
		taltalia.enums.ArenaUnitType result = default(taltalia.enums.ArenaUnitType);
		int wireValue = source.ReadInt32();
		switch (wireValue)
		{
		case 0:
			result = taltalia.enums.ArenaUnitType.WORKER;
			break;
		case 1:
			result = taltalia.enums.ArenaUnitType.CROW;
			break;
		case 2:
			result = taltalia.enums.ArenaUnitType.RABBIT;
			break;
		case 3:
			result = taltalia.enums.ArenaUnitType.DOG;
			break;
		case 4:
			result = taltalia.enums.ArenaUnitType.CARD;
			break;
		case 5:
			result = taltalia.enums.ArenaUnitType.SIGN;
			break;
		case 6:
			result = taltalia.enums.ArenaUnitType.RESOURCE;
			break;
		default:
			source.ThrowEnumException(typeof(taltalia.enums.ArenaUnitType), wireValue);
			break;
		}
		return result;
	}

	private static void Write(taltalia.enums.UnitStateType value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
		case taltalia.enums.UnitStateType.NEWB:
			ProtoWriter.WriteInt32((int)taltalia.enums.UnitStateType.NEWB, dest);
			break;
		case taltalia.enums.UnitStateType.READY:
			ProtoWriter.WriteInt32((int)taltalia.enums.UnitStateType.READY, dest);
			break;
		case taltalia.enums.UnitStateType.READY_NO_ACTIVITY:
			ProtoWriter.WriteInt32((int)taltalia.enums.UnitStateType.READY_NO_ACTIVITY, dest);
			break;
		case taltalia.enums.UnitStateType.PROTECT:
			ProtoWriter.WriteInt32((int)taltalia.enums.UnitStateType.PROTECT, dest);
			break;
		case taltalia.enums.UnitStateType.BUSY:
			ProtoWriter.WriteInt32((int)taltalia.enums.UnitStateType.BUSY, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, value);
			break;
		}
	}

	private static taltalia.enums.UnitStateType Read(taltalia.enums.UnitStateType value, ProtoReader source)
	{
		taltalia.enums.UnitStateType result = default(taltalia.enums.UnitStateType);
		int wireValue = source.ReadInt32();
		switch (wireValue)
		{
		case 0:
			result = taltalia.enums.UnitStateType.NEWB;
			break;
		case 1:
			result = taltalia.enums.UnitStateType.READY;
			break;
		case 2:
			result = taltalia.enums.UnitStateType.READY_NO_ACTIVITY;
			break;
		case 3:
			result = taltalia.enums.UnitStateType.PROTECT;
			break;
		case 4:
			result = taltalia.enums.UnitStateType.BUSY;
			break;
		default:
			source.ThrowEnumException(typeof(taltalia.enums.UnitStateType), wireValue);
			break;
		}
		return result;
	}

	private static void Write(KeyValuePair<int, SharedServerUnit> kv, ProtoWriter dest)
	{
		int key = kv.Key;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		ProtoWriter.WriteInt32(key, dest);
		SharedServerUnit value = kv.Value;
		if (value != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(value, dest);
			Write(value, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
	}

	private static KeyValuePair<int, SharedServerUnit> Read(KeyValuePair<int, SharedServerUnit> kv, ProtoReader source)
	{
		int key = kv.Key;
		SharedServerUnit value = kv.Value;
		int field;
		while ((field = source.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
			case 1:
				key = source.ReadInt32();
				break;
			case 2:
				SharedServerUnit defaultInstance = value;
				SubItemToken token = ProtoReader.StartSubItem(source);
				SharedServerUnit sharedServerUnit = Read(defaultInstance, source);
				ProtoReader.EndSubItem(token, source);
				if (sharedServerUnit != null)
				{
					value = sharedServerUnit;
				}
				break;
			default:
				source.SkipField();
				break;
			}
		}
		kv = new KeyValuePair<int, SharedServerUnit>(key, value);
		return kv;
	}

	private static void Write(taltalia.enums.ItemParamKind value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
		case taltalia.enums.ItemParamKind.DECK_SIZE:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.DECK_SIZE, dest);
			break;
		case taltalia.enums.ItemParamKind.DRAW_ON_START:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.DRAW_ON_START, dest);
			break;
		case taltalia.enums.ItemParamKind.DRAW_ON_NEXT_TURN:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.DRAW_ON_NEXT_TURN, dest);
			break;
		case taltalia.enums.ItemParamKind.ATTACK_RATING_DMG:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.ATTACK_RATING_DMG, dest);
			break;
		case taltalia.enums.ItemParamKind.INCREASE_NUMBER_OF_ATTACK:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.INCREASE_NUMBER_OF_ATTACK, dest);
			break;
		case taltalia.enums.ItemParamKind.RESOURCE_INCOME:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.RESOURCE_INCOME, dest);
			break;
		case taltalia.enums.ItemParamKind.EXCHANGE:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.EXCHANGE, dest);
			break;
		case taltalia.enums.ItemParamKind.MAGNET:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.MAGNET, dest);
			break;
		case taltalia.enums.ItemParamKind.KAPSULA:
			ProtoWriter.WriteInt32((int)taltalia.enums.ItemParamKind.KAPSULA, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, value);
			break;
		}
	}

	private static taltalia.enums.ItemParamKind Read(taltalia.enums.ItemParamKind value, ProtoReader source)
	{
		taltalia.enums.ItemParamKind result = default(taltalia.enums.ItemParamKind);
		int wireValue = source.ReadInt32();
		switch (wireValue)
		{
		case 0:
			result = taltalia.enums.ItemParamKind.DECK_SIZE;
			break;
		case 1:
			result = taltalia.enums.ItemParamKind.DRAW_ON_START;
			break;
		case 2:
			result = taltalia.enums.ItemParamKind.DRAW_ON_NEXT_TURN;
			break;
		case 3:
			result = taltalia.enums.ItemParamKind.ATTACK_RATING_DMG;
			break;
		case 4:
			result = taltalia.enums.ItemParamKind.INCREASE_NUMBER_OF_ATTACK;
			break;
		case 5:
			result = taltalia.enums.ItemParamKind.RESOURCE_INCOME;
			break;
		case 6:
			result = taltalia.enums.ItemParamKind.EXCHANGE;
			break;
		case 7:
			result = taltalia.enums.ItemParamKind.MAGNET;
			break;
		case 8:
			result = taltalia.enums.ItemParamKind.KAPSULA;
			break;
		default:
			source.ThrowEnumException(typeof(taltalia.enums.ItemParamKind), wireValue);
			break;
		}
		return result;
	}

	private static void Write(taltalia.enums.ChickenType value, ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (value)
		{
		case taltalia.enums.ChickenType.None:
			ProtoWriter.WriteInt32((int)taltalia.enums.ChickenType.None, dest);
			break;
		case taltalia.enums.ChickenType.Common:
			ProtoWriter.WriteInt32((int)taltalia.enums.ChickenType.Common, dest);
			break;
		case taltalia.enums.ChickenType.Skilled:
			ProtoWriter.WriteInt32((int)taltalia.enums.ChickenType.Skilled, dest);
			break;
		case taltalia.enums.ChickenType.Genius:
			ProtoWriter.WriteInt32((int)taltalia.enums.ChickenType.Genius, dest);
			break;
		case taltalia.enums.ChickenType.Big:
			ProtoWriter.WriteInt32((int)taltalia.enums.ChickenType.Big, dest);
			break;
		case taltalia.enums.ChickenType.Suprime:
			ProtoWriter.WriteInt32((int)taltalia.enums.ChickenType.Suprime, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, value);
			break;
		}
	}

	private static taltalia.enums.ChickenType Read(taltalia.enums.ChickenType value, ProtoReader source)
	{
		taltalia.enums.ChickenType result = default(taltalia.enums.ChickenType);
		int wireValue = source.ReadInt32();
		switch (wireValue)
		{
		case 0:
			result = taltalia.enums.ChickenType.None;
			break;
		case 1:
			result = taltalia.enums.ChickenType.Common;
			break;
		case 2:
			result = taltalia.enums.ChickenType.Skilled;
			break;
		case 3:
			result = taltalia.enums.ChickenType.Genius;
			break;
		case 4:
			result = taltalia.enums.ChickenType.Big;
			break;
		case 5:
			result = taltalia.enums.ChickenType.Suprime;
			break;
		default:
			source.ThrowEnumException(typeof(taltalia.enums.ChickenType), wireValue);
			break;
		}
		return result;
	}

	private static void Write(KeyValuePair<taltalia.enums.ChipKind, int> kv, ProtoWriter dest)
	{
		taltalia.enums.ChipKind key = kv.Key;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		switch (key)
		{
		case taltalia.enums.ChipKind.NONE:
			ProtoWriter.WriteInt32(-1, dest);
			break;
		case taltalia.enums.ChipKind.WOODS:
			ProtoWriter.WriteInt32(100, dest);
			break;
		case taltalia.enums.ChipKind.CUB:
			ProtoWriter.WriteInt32(101, dest);
			break;
		case taltalia.enums.ChipKind.FOXY:
			ProtoWriter.WriteInt32(102, dest);
			break;
		case taltalia.enums.ChipKind.MOUSE:
			ProtoWriter.WriteInt32(103, dest);
			break;
		case taltalia.enums.ChipKind.FROG:
			ProtoWriter.WriteInt32(104, dest);
			break;
		case taltalia.enums.ChipKind.TRICK:
			ProtoWriter.WriteInt32(105, dest);
			break;
		case taltalia.enums.ChipKind.KAPSULE:
			ProtoWriter.WriteInt32(106, dest);
			break;
		case taltalia.enums.ChipKind.BULL_MONSTER:
			ProtoWriter.WriteInt32(107, dest);
			break;
		case taltalia.enums.ChipKind.COMMON_SPELL_RATING_DMG:
			ProtoWriter.WriteInt32(201, dest);
			break;
		case taltalia.enums.ChipKind.COMMON_SPELL_RATING_DRAW:
			ProtoWriter.WriteInt32(202, dest);
			break;
		case taltalia.enums.ChipKind.COMMON_SPELL_UPGRADE_ATTACK:
			ProtoWriter.WriteInt32(203, dest);
			break;
		case taltalia.enums.ChipKind.COMMON_SPELL_UPGRADE_DRAW:
			ProtoWriter.WriteInt32(204, dest);
			break;
		case taltalia.enums.ChipKind.COMMON_SPELL_UPGRADE_RESOURCE_INCOME:
			ProtoWriter.WriteInt32(205, dest);
			break;
		case taltalia.enums.ChipKind.COMMON_SPELL_ALL_DRAW_EVERY_TURN:
			ProtoWriter.WriteInt32(206, dest);
			break;
		case taltalia.enums.ChipKind.COMMON_ATTACK_SPELLS_DOUBLE:
			ProtoWriter.WriteInt32(207, dest);
			break;
		case taltalia.enums.ChipKind.NEON_SPELL_DOUBLE_CARD_DMG:
			ProtoWriter.WriteInt32(208, dest);
			break;
		case taltalia.enums.ChipKind.NEON_SPELL_NEW_RESOURCES:
			ProtoWriter.WriteInt32(209, dest);
			break;
		case taltalia.enums.ChipKind.NEON_SPELL_NEW_CIRCLE_OF_RESOURCES:
			ProtoWriter.WriteInt32(210, dest);
			break;
		case taltalia.enums.ChipKind.NEON_SPELL_CIRCLE_OF_PROTECT:
			ProtoWriter.WriteInt32(211, dest);
			break;
		case taltalia.enums.ChipKind.NEON_SPELL_SHIELD:
			ProtoWriter.WriteInt32(212, dest);
			break;
		case taltalia.enums.ChipKind.NEON_SPELL_UPGRADE_MAGNET:
			ProtoWriter.WriteInt32(213, dest);
			break;
		default:
			ProtoWriter.ThrowEnumException(dest, key);
			break;
		}
		int value = kv.Value;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		ProtoWriter.WriteInt32(value, dest);
	}
}
