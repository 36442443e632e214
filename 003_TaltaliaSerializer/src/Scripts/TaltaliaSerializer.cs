using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using taltalia.network.data;

public sealed partial class TaltaliaSerializer: ProtoBuf.Meta.TypeModel
{
	private static taltalia.network.data.RequestAuth Read(taltalia.network.data.RequestAuth value, ProtoBuf.ProtoReader source)
	{
		int field;
		while((field = source.ReadFieldHeader()) > 0)
			switch(field)
			{
				case 1:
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
					System.Collections.Generic.List<long> list = value.Friends, tmp = list;
					if(list == null) list = new System.Collections.Generic.List<long>();

					if (source.WireType != ProtoBuf.WireType.String)
					{
						int lastFriendsFieldNumber = source.FieldNumber;
						do
						{
							list.Add(source.ReadInt64());
						} while (source.TryReadFieldHeader(lastFriendsFieldNumber));
					}
					else
					{
						ProtoBuf.SubItemToken subTokenFriends = ProtoBuf.ProtoReader.StartSubItem(source);
						while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
						{
							list.Add(source.ReadInt64());
						}
						ProtoBuf.ProtoReader.EndSubItem(subTokenFriends, source);
					}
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
				default:
					if ((object)value == null)
					{
						value = new taltalia.network.data.RequestAuth();
						ProtoBuf.ProtoReader.NoteObject(value, source);
					}
					source.SkipField();
					break;
			}
		if ((object)value == null)
		{
			value = new taltalia.network.data.RequestAuth();
			ProtoBuf.ProtoReader.NoteObject(value, source);
		}
		return value;
	}
	private static void Write(taltalia.network.data.RequestTakeFriendReward value, ProtoBuf.ProtoWriter writer)
	{
		if(((object)value).GetType() != typeof(taltalia.network.data.RequestTakeFriendReward)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.network.data.RequestTakeFriendReward), ((object)value).GetType());
		int tmp = value.ChestID;
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
		ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
	}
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
	private static void Write(taltalia.network.data.RequestTurnData value, ProtoBuf.ProtoWriter writer)
	{
		if(((object)value).GetType() != typeof(taltalia.network.data.RequestTurnData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.network.data.RequestTurnData), ((object)value).GetType());
		System.Collections.Generic.List<int> list;
		if ((list = value.SelectedCells) != null)
		{
			foreach (int tmp in list)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
			}
		}
	}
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
	private static void Write(taltalia.network.data.GameTurnData value, ProtoBuf.ProtoWriter writer)
	{
		if(((object)value).GetType() != typeof(taltalia.network.data.GameTurnData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.network.data.GameTurnData), ((object)value).GetType());
		System.Collections.Generic.List<taltalia.field.BeardmanFieldCell> list;
		if ((list = value.Cells) != null)
		{
			foreach (taltalia.field.BeardmanFieldCell tmp in list)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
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
					Write(tmp, writer);
					ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				
			}
		}
		taltalia.enums.FieldTurnType tmp0 = value.Type;
		if (tmp0 != taltalia.enums.FieldTurnType.Simple)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
			switch (tmp0)
			{
				case taltalia.enums.FieldTurnType.Simple:
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case taltalia.enums.FieldTurnType.Buy:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmp0);
					break;
			}
		}
	}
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
					int lastCellsFieldNumber = source.FieldNumber;
					do
					{
						ProtoBuf.SubItemToken cellToken = ProtoBuf.ProtoReader.StartSubItem(source);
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
					int tmp1f = source.ReadInt32();
					switch(tmp1f)
					{
						case 0: tmp1 = taltalia.enums.FieldTurnType.Simple; break;
						case 1: tmp1 = taltalia.enums.FieldTurnType.Buy; break;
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
	private static void Write(taltalia.network.data.GameStartData value, ProtoBuf.ProtoWriter writer)
	{
		if(((object)value).GetType() != typeof(taltalia.network.data.GameStartData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.network.data.GameStartData), ((object)value).GetType());
		long tmp0 = value.TurnID;
		if (tmp0 != (long)0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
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
	private static void Write(taltalia.network.data.PlayerStatusData value, ProtoBuf.ProtoWriter writer)
	{
		if(((object)value).GetType() != typeof(taltalia.network.data.PlayerStatusData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.network.data.PlayerStatusData), ((object)value).GetType());
		taltalia.enums.PlayerStatus tmp0 = value.Status;
		if (tmp0 != taltalia.enums.PlayerStatus.None)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch (tmp0)
			{
				case taltalia.enums.PlayerStatus.Winner:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case taltalia.enums.PlayerStatus.Loser:
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case taltalia.enums.PlayerStatus.Draw:
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				case taltalia.enums.PlayerStatus.NowPlay:
					ProtoBuf.ProtoWriter.WriteInt32(4, writer);
					break;
				default:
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
					int tmp0f = source.ReadInt32();
					switch(tmp0f)
					{
						case 1: tmp0 = taltalia.enums.PlayerStatus.Winner; break;
						case 2: tmp0 = taltalia.enums.PlayerStatus.Loser; break;
						case 3: tmp0 = taltalia.enums.PlayerStatus.Draw; break;
						case 4: tmp0 = taltalia.enums.PlayerStatus.NowPlay; break;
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
	private static void Write(taltalia.network.data.ErrorCodeData value, ProtoBuf.ProtoWriter writer)
	{
		if(((object)value).GetType() != typeof(taltalia.network.data.ErrorCodeData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(taltalia.network.data.ErrorCodeData), ((object)value).GetType());
		taltalia.enums.ErrorCode tmp0 = value.ErrorID;
		if (tmp0 != taltalia.enums.ErrorCode.None)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch (tmp0)
			{
				case taltalia.enums.ErrorCode.NotAuth:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case taltalia.enums.ErrorCode.BadDataFormat:
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case taltalia.enums.ErrorCode.CantShot:
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				case taltalia.enums.ErrorCode.CantShoot_WrongState:
					ProtoBuf.ProtoWriter.WriteInt32(4, writer);
					break;
				case taltalia.enums.ErrorCode.CantShoot_GameLoaded:
					ProtoBuf.ProtoWriter.WriteInt32(5, writer);
					break;
				case taltalia.enums.ErrorCode.CantShoot_NeedShot:
					ProtoBuf.ProtoWriter.WriteInt32(6, writer);
					break;
				case taltalia.enums.ErrorCode.CantShoot_NotEnoughBugs:
					ProtoBuf.ProtoWriter.WriteInt32(7, writer);
					break;
				case taltalia.enums.ErrorCode.CantShoot_WrongCell:
					ProtoBuf.ProtoWriter.WriteInt32(8, writer);
					break;
				case taltalia.enums.ErrorCode.CantShoot_WrongCount:
					ProtoBuf.ProtoWriter.WriteInt32(9, writer);
					break;
				case taltalia.enums.ErrorCode.CantShoot_NotEnoughChips:
					ProtoBuf.ProtoWriter.WriteInt32(10, writer);
					break;
				case taltalia.enums.ErrorCode.CantShoot_AlreadyBuyed:
					ProtoBuf.ProtoWriter.WriteInt32(11, writer);
					break;
				case taltalia.enums.ErrorCode.CantTakeRewards:
					ProtoBuf.ProtoWriter.WriteInt32(12, writer);
					break;
				case taltalia.enums.ErrorCode.CantTakeRewards_BadDate:
					ProtoBuf.ProtoWriter.WriteInt32(13, writer);
					break;
				case taltalia.enums.ErrorCode.CantTakeRewards_WrongID:
					ProtoBuf.ProtoWriter.WriteInt32(14, writer);
					break;
				case taltalia.enums.ErrorCode.NotImpl:
					ProtoBuf.ProtoWriter.WriteInt32(15, writer);
					break;
				case taltalia.enums.ErrorCode.WrongAuthID:
					ProtoBuf.ProtoWriter.WriteInt32(16, writer);
					break;
				case taltalia.enums.ErrorCode.UserNotRegister:
					ProtoBuf.ProtoWriter.WriteInt32(17, writer);
					break;
				case taltalia.enums.ErrorCode.LoadingTimeout:
					ProtoBuf.ProtoWriter.WriteInt32(18, writer);
					break;
				case taltalia.enums.ErrorCode.AutoTurn_Suspect:
					ProtoBuf.ProtoWriter.WriteInt32(19, writer);
					break;
				case taltalia.enums.ErrorCode.Banned:
					ProtoBuf.ProtoWriter.WriteInt32(20, writer);
					break;
				case taltalia.enums.ErrorCode.AnotherSession:
					ProtoBuf.ProtoWriter.WriteInt32(21, writer);
					break;
				case taltalia.enums.ErrorCode.VersionMismatch:
					ProtoBuf.ProtoWriter.WriteInt32(22, writer);
					break;
				case taltalia.enums.ErrorCode.InternalError:
					ProtoBuf.ProtoWriter.WriteInt32(23, writer);
					break;
				case taltalia.enums.ErrorCode.NotEnoughShoots:
					ProtoBuf.ProtoWriter.WriteInt32(24, writer);
					break;
				case taltalia.enums.ErrorCode.BeardmanIsDead:
					ProtoBuf.ProtoWriter.WriteInt32(25, writer);
					break;
				case taltalia.enums.ErrorCode.BeardmanIsNotResettable:
					ProtoBuf.ProtoWriter.WriteInt32(26, writer);
					break;
				case taltalia.enums.ErrorCode.WrongShip:
					ProtoBuf.ProtoWriter.WriteInt32(27, writer);
					break;
				case taltalia.enums.ErrorCode.AbilityIsLocked:
					ProtoBuf.ProtoWriter.WriteInt32(28, writer);
					break;
				case taltalia.enums.ErrorCode.AbilityIsOnCooldown:
					ProtoBuf.ProtoWriter.WriteInt32(29, writer);
					break;
				case taltalia.enums.ErrorCode.NotEnoughGold:
					ProtoBuf.ProtoWriter.WriteInt32(30, writer);
					break;
				case taltalia.enums.ErrorCode.BeardmanIsNotInCapture:
					ProtoBuf.ProtoWriter.WriteInt32(31, writer);
					break;
				case taltalia.enums.ErrorCode.CantGetMoreTasks:
					ProtoBuf.ProtoWriter.WriteInt32(32, writer);
					break;
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmp0);
					break;
			}
		}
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
