/*
 * Converts several game model types to and from the protocol buffer wire format through
 * protobuf-net's ProtoReader and ProtoWriter, with one hand-written Read or Write overload per
 * type, each chosen by its parameter type. Writers emit fields under fixed field numbers and
 * mostly skip values equal to the type's default. Readers loop over field headers, create the
 * target object on the first header if none was passed in, and register it with NoteObject. Nested
 * messages and dictionary entries are framed with StartSubItem/EndSubItem and handed to the
 * matching overload of this partial class. Enums are mapped member by member to explicit wire
 * integers in both directions, and any other value is passed to ThrowEnumException.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;
using ProtoBuf.Meta;


public sealed partial class TaltaliaSerializer : TypeModel
{
	/// <summary>
	/// Merges an army message into obj, or into a new instance if obj is null: field 1 is the owner
	/// id, field 2 holds the unit map as repeated entry sub-messages, and field 3 is the nested
	/// wallet. Fields missing from the stream keep their current values on obj.
	/// </summary>
	private static taltalia.model.SharedArmy Read(taltalia.model.SharedArmy obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					// Creation is deferred until a field header is actually read, and NoteObject
					// registers the new instance with the reader before any of its fields are
					// filled in.
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedArmy(), source);
					obj.OwnerID = source.ReadInt64();
					break;
				case 2:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedArmy(), source);
					// An existing Units dictionary is reused so that incoming entries are merged
					// into it; a new one is made only when the property is null.
					System.Collections.Generic.Dictionary<int, taltalia.model.SharedServerUnit> units;
					units = obj.Units;
					System.Collections.Generic.Dictionary<int, taltalia.model.SharedServerUnit> oldUnits;
					oldUnits = units;
					if (units == null)
					{
						units = new System.Collections.Generic.Dictionary<int, taltalia.model.SharedServerUnit>();
					}
					int unitsField;
					// Map entries arrive as repeated fields with one shared number, so that number
					// is recorded here and the do/while keeps reading while the next header
					// carries the same number.
					unitsField = source.FieldNumber;
					do
					{
						// Each entry is a length-delimited sub-message decoded by the KeyValuePair
						// overload. Adding through ICollection on a Dictionary throws on a
						// duplicate key, so a stream with two entries for key 5, or one that
						// repeats a key already in the existing map, fails instead of overwriting.
						ProtoBuf.SubItemToken unitToken = ProtoBuf.ProtoReader.StartSubItem(source);
						System.Collections.Generic.KeyValuePair<int, taltalia.model.SharedServerUnit> unitEntry = Read(default(System.Collections.Generic.KeyValuePair<int, taltalia.model.SharedServerUnit>), source);
						ProtoBuf.ProtoReader.EndSubItem(unitToken, source);
						((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, taltalia.model.SharedServerUnit>>)units).Add(unitEntry);
					}
					while (source.TryReadFieldHeader(unitsField));
					// Only writes the property back when a new dictionary was created; an existing
					// dictionary was filled in place.
					if (oldUnits != units)
					{
						obj.Units = units;
					}
					break;
				case 3:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedArmy(), source);
					taltalia.model.SharedWallet wallet;
					ProtoBuf.SubItemToken walletToken = ProtoBuf.ProtoReader.StartSubItem(source);
					// Passes the current Wallet so that the nested reader merges into it rather
					// than replacing it.
					wallet = Read(obj.Wallet, source);
					ProtoBuf.ProtoReader.EndSubItem(walletToken, source);
					// A null result leaves the existing Wallet untouched.
					if (null != wallet)
					{
						obj.Wallet = wallet;
					}
					break;
				// Unknown field numbers are skipped, so a message with extra fields still parses;
				// the object is still created, so the result is never null.
				default:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedArmy(), source);
					source.SkipField();
					break;
			}
		}
		// An empty message, with no headers at all, still yields a fresh default instance instead
		// of null.
		if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedArmy(), source);
		return obj;
	}
	/// <summary>
	/// Writes field 1 (Kind, an enum written as a varint) and field 2 (Percent). A value is omitted
	/// when it equals its type's default, so a zero Percent produces no bytes.
	/// </summary>
	private static void Write(taltalia.model.SharedItemSecondParam obj, ProtoBuf.ProtoWriter dest)
	{
		// Exact-type check: an instance of a derived type is passed to ThrowUnexpectedSubtype,
		// because this writer only knows the fields of SharedItemSecondParam itself.
		if (obj.GetType() != typeof(taltalia.model.SharedItemSecondParam)) ThrowUnexpectedSubtype(typeof(taltalia.model.SharedItemSecondParam), obj.GetType());
		taltalia.enums.ItemParamKind kind;
		kind = obj.Kind;
		// The enum's default value is not written at all; on read the field is then absent and
		// Kind keeps whatever value the object already holds.
		if (default(taltalia.enums.ItemParamKind) != kind)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			// Each member gets an explicit wire number, so the bytes do not depend on the enum's
			// underlying values; Armor, for example, is written as 4. A value that matches no
			// listed member goes to ThrowEnumException.
			switch (kind)
			{
				case taltalia.enums.ItemParamKind.None:
					ProtoBuf.ProtoWriter.WriteInt32((Int32)0, dest);
					break;
				case taltalia.enums.ItemParamKind.Attack:
					ProtoBuf.ProtoWriter.WriteInt32((Int32)1, dest);
					break;
				case taltalia.enums.ItemParamKind.AttackSpeed:
					ProtoBuf.ProtoWriter.WriteInt32((Int32)2, dest);
					break;
				case taltalia.enums.ItemParamKind.Hp:
					ProtoBuf.ProtoWriter.WriteInt32((Int32)3, dest);
					break;
				case taltalia.enums.ItemParamKind.Armor:
					ProtoBuf.ProtoWriter.WriteInt32((Int32)4, dest);
					break;
				case taltalia.enums.ItemParamKind.CritChance:
					ProtoBuf.ProtoWriter.WriteInt32((Int32)5, dest);
					break;
				case taltalia.enums.ItemParamKind.Evade:
					ProtoBuf.ProtoWriter.WriteInt32((Int32)6, dest);
					break;
				case taltalia.enums.ItemParamKind.CooldownTime:
					ProtoBuf.ProtoWriter.WriteInt32((Int32)7, dest);
					break;
				case taltalia.enums.ItemParamKind.Range:
					ProtoBuf.ProtoWriter.WriteInt32((Int32)8, dest);
					break;
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(dest, kind);
					break;
			}

		}
		int percent;
		percent = obj.Percent;
		if (default(int) != percent)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(percent, dest);
		}
	}
	/// <summary>
	/// Mirror of the writer above: field 1 is decoded back into an ItemParamKind through the same
	/// number table, and field 2 is read into Percent.
	/// </summary>
	private static taltalia.model.SharedItemSecondParam Read(taltalia.model.SharedItemSecondParam obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					{
						if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedItemSecondParam(), source);
						int value;
						value = source.ReadInt32();
						// The local starts at the default so that it always has a value when
						// assigned to Kind after the switch.
						taltalia.enums.ItemParamKind kind = default(taltalia.enums.ItemParamKind);
						// Reverses the writer's table; a wire value of 4 becomes Armor, and an
						// unlisted value such as 9 is passed to ThrowEnumException together with
						// the enum type.
						switch (value)
						{
							case (Int32)0:
								kind = taltalia.enums.ItemParamKind.None;
								break;
							case (Int32)1:
								kind = taltalia.enums.ItemParamKind.Attack;
								break;
							case (Int32)2:
								kind = taltalia.enums.ItemParamKind.AttackSpeed;
								break;
							case (Int32)3:
								kind = taltalia.enums.ItemParamKind.Hp;
								break;
							case (Int32)4:
								kind = taltalia.enums.ItemParamKind.Armor;
								break;
							case (Int32)5:
								kind = taltalia.enums.ItemParamKind.CritChance;
								break;
							case (Int32)6:
								kind = taltalia.enums.ItemParamKind.Evade;
								break;
							case (Int32)7:
								kind = taltalia.enums.ItemParamKind.CooldownTime;
								break;
							case (Int32)8:
								kind = taltalia.enums.ItemParamKind.Range;
								break;
							default:
								source.ThrowEnumException(typeof(taltalia.enums.ItemParamKind), value);
								break;
						}
						obj.Kind = kind;
					}
					break;
				case 2:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedItemSecondParam(), source);
					obj.Percent = source.ReadInt32();
					break;
				default:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedItemSecondParam(), source);
					source.SkipField();
					break;
			}
		}
		if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedItemSecondParam(), source);
		return obj;
	}
	/// <summary>
	/// Writes OwnerID as a 64-bit varint (field 1) and Start and End as 32-bit varints (fields 2
	/// and 3), each only when nonzero. A tunnel with Start 0 and End 7 therefore emits only fields
	/// 1 and 3.
	/// </summary>
	private static void Write(taltalia.model.SharedTunnel obj, ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(taltalia.model.SharedTunnel)) ThrowUnexpectedSubtype(typeof(taltalia.model.SharedTunnel), obj.GetType());
		System.Int64 ownerId;
		ownerId = obj.OwnerID;
		if (default(long) != ownerId)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt64(ownerId, dest);
		}
		int start;
		start = obj.Start;
		if (default(int) != start)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(start, dest);
		}
		int end;
		end = obj.End;
		if (default(int) != end)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(end, dest);
		}
	}
	/// <summary>
	/// Reads the three tunnel fields back; any field that is absent, such as a zero Start, keeps
	/// the value the object already has.
	/// </summary>
	private static taltalia.model.SharedTunnel Read(taltalia.model.SharedTunnel obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedTunnel(), source);
					obj.OwnerID = source.ReadInt64();
					break;
				case 2:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedTunnel(), source);
					obj.Start = source.ReadInt32();
					break;
				case 3:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedTunnel(), source);
					obj.End = source.ReadInt32();
					break;
				default:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedTunnel(), source);
					source.SkipField();
					break;
			}
		}
		if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedTunnel(), source);
		return obj;
	}
	/// <summary>
	/// Writes ID (field 1), Position (field 2) and Power (field 3) as varints, each omitted when
	/// zero.
	/// </summary>
	private static void Write(taltalia.model.SharedRankedFighter obj, ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(taltalia.model.SharedRankedFighter)) ThrowUnexpectedSubtype(typeof(taltalia.model.SharedRankedFighter), obj.GetType());
		System.Int64 id;
		id = obj.ID;
		if (default(long) != id)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt64(id, dest);
		}
		int position;
		position = obj.Position;
		if (default(int) != position)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(position, dest);
		}
		System.Int64 power;
		power = obj.Power;
		if (default(long) != power)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt64(power, dest);
		}
	}
	/// <summary>
	/// Fills ID, Position and Power from fields 1 to 3 and skips any other field numbers.
	/// </summary>
	private static taltalia.model.SharedRankedFighter Read(taltalia.model.SharedRankedFighter obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedRankedFighter(), source);
					obj.ID = source.ReadInt64();
					break;
				case 2:
					{
						if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedRankedFighter(), source);
						int position;
						position = source.ReadInt32();
						obj.Position = position;
					}
					break;
				case 3:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedRankedFighter(), source);
					obj.Power = source.ReadInt64();
					break;
				default:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedRankedFighter(), source);
					source.SkipField();
					break;
			}
		}
		if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedRankedFighter(), source);
		return obj;
	}
	/// <summary>
	/// Writes BonusType and Percent as plain int32 varints (fields 1 and 2) and Type as the enum in
	/// field 3, each omitted at its default.
	/// </summary>
	private static void Write(taltalia.model.SharedChick obj, ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(taltalia.model.SharedChick)) ThrowUnexpectedSubtype(typeof(taltalia.model.SharedChick), obj.GetType());
		int bonusType;
		bonusType = obj.BonusType;
		if (default(int) != bonusType)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(bonusType, dest);
		}
		int percent;
		percent = obj.Percent;
		if (default(int) != percent)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(percent, dest);
		}
		taltalia.enums.ChickenType type;
		type = obj.Type;
		if (default(taltalia.enums.ChickenType) != type)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			// Explicit member-to-number table for ChickenType; bonus1, for example, is written as
			// 4, and an unlisted value goes to ThrowEnumException.
			switch (type)
			{
				case taltalia.enums.ChickenType.none:
					ProtoBuf.ProtoWriter.WriteInt32((Int32)0, dest);
					break;
				case taltalia.enums.ChickenType.facebook:
					ProtoBuf.ProtoWriter.WriteInt32((Int32)1, dest);
					break;
				case taltalia.enums.ChickenType.twitter:
					ProtoBuf.ProtoWriter.WriteInt32((Int32)2, dest);
					break;
				case taltalia.enums.ChickenType.instagramm:
					ProtoBuf.ProtoWriter.WriteInt32((Int32)3, dest);
					break;
				case taltalia.enums.ChickenType.bonus1:
					ProtoBuf.ProtoWriter.WriteInt32((Int32)4, dest);
					break;
				case taltalia.enums.ChickenType.bonus2:
					ProtoBuf.ProtoWriter.WriteInt32((Int32)5, dest);
					break;
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(dest, type);
					break;
			}

		}
	}
	/// <summary>
	/// Reads fields 1 and 2 as integers and maps field 3 back through the same ChickenType table
	/// used by the writer.
	/// </summary>
	private static taltalia.model.SharedChick Read(taltalia.model.SharedChick obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedChick(), source);
					obj.BonusType = source.ReadInt32();
					break;
				case 2:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedChick(), source);
					obj.Percent = source.ReadInt32();
					break;
				case 3:
					{
						if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedChick(), source);
						int value;
						value = source.ReadInt32();
						taltalia.enums.ChickenType type = default(taltalia.enums.ChickenType);
						// A wire value of 4 becomes bonus1; a value above 5 or below 0 is passed
						// to ThrowEnumException.
						switch (value)
						{
							case (Int32)0:
								type = taltalia.enums.ChickenType.none;
								break;
							case (Int32)1:
								type = taltalia.enums.ChickenType.facebook;
								break;
							case (Int32)2:
								type = taltalia.enums.ChickenType.twitter;
								break;
							case (Int32)3:
								type = taltalia.enums.ChickenType.instagramm;
								break;
							case (Int32)4:
								type = taltalia.enums.ChickenType.bonus1;
								break;
							case (Int32)5:
								type = taltalia.enums.ChickenType.bonus2;
								break;
							default:
								source.ThrowEnumException(typeof(taltalia.enums.ChickenType), value);
								break;
						}
						obj.Type = type;
					}
					break;
				default:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedChick(), source);
					source.SkipField();
					break;
			}
		}
		if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedChick(), source);
		return obj;
	}
	/// <summary>
	/// Writes the unit's scalar fields as varints or fixed 64-bit doubles, and writes SummonCosts
	/// as repeated field-2 entry sub-messages.
	/// </summary>
	private static void Write(taltalia.model.SharedServerUnit obj, ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(taltalia.model.SharedServerUnit)) ThrowUnexpectedSubtype(typeof(taltalia.model.SharedServerUnit), obj.GetType());
		int id;
		id = obj.ID;
		if (default(int) != id)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(id, dest);
		}
		System.Collections.Generic.Dictionary<taltalia.enums.ChipKind, int> summonCosts;
		summonCosts = obj.SummonCosts;
		// A null dictionary and an empty one both emit nothing, so neither can be told apart on
		// read: the reader leaves SummonCosts untouched when field 2 never appears.
		if (null != summonCosts)
		{
			// Each key/value pair becomes its own field-2 record; costs holding two chip kinds
			// produce two records. The entry is a value type, so no object instance is passed to
			// StartSubItem.
			foreach (System.Collections.Generic.KeyValuePair<taltalia.enums.ChipKind, int> item in summonCosts)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object)null, dest);
				Write(item, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}

		}
		int count;
		count = obj.Count;
		if (default(int) != count)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(count, dest);
		}
		double attack;
		attack = obj.Attack;
		// Doubles are compared with zero by value, so both 0.0 and -0.0 are omitted and read back
		// as the existing value; NaN compares unequal and is written.
		if (default(double) != attack)
		{
			// Doubles use the Fixed64 wire type, 8 bytes each, rather than a varint.
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Fixed64, dest);
			ProtoBuf.ProtoWriter.WriteDouble(attack, dest);
		}
		double hp;
		hp = obj.HP;
		if (default(double) != hp)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Fixed64, dest);
			ProtoBuf.ProtoWriter.WriteDouble(hp, dest);
		}
		int upgradeLevel;
		upgradeLevel = obj.UpgradeLevel;
		if (default(int) != upgradeLevel)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(upgradeLevel, dest);
		}
	}
	/// <summary>
	/// Reads the unit's fields; field 2 merges cost entries into the existing SummonCosts
	/// dictionary in the same way the army reader merges units.
	/// </summary>
	private static taltalia.model.SharedServerUnit Read(taltalia.model.SharedServerUnit obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedServerUnit(), source);
					obj.ID = source.ReadInt32();
					break;
				case 2:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedServerUnit(), source);
					System.Collections.Generic.Dictionary<taltalia.enums.ChipKind, int> summonCosts;
					summonCosts = obj.SummonCosts;
					System.Collections.Generic.Dictionary<taltalia.enums.ChipKind, int> oldSummonCosts;
					oldSummonCosts = summonCosts;
					if (summonCosts == null)
					{
						summonCosts = new System.Collections.Generic.Dictionary<taltalia.enums.ChipKind, int>();
					}
					int costsField;
					// Consecutive field-2 headers are consumed in one pass by the do/while below,
					// so the outer loop sees the next different field.
					costsField = source.FieldNumber;
					do
					{
						ProtoBuf.SubItemToken costToken = ProtoBuf.ProtoReader.StartSubItem(source);
						// Entries are added through ICollection, so a chip kind that occurs twice,
						// or one that is already in the dictionary, throws rather than replacing
						// the cost.
						System.Collections.Generic.KeyValuePair<taltalia.enums.ChipKind, int> costEntry = Read(default(System.Collections.Generic.KeyValuePair<taltalia.enums.ChipKind, int>), source);
						ProtoBuf.ProtoReader.EndSubItem(costToken, source);
						((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<taltalia.enums.ChipKind, int>>)summonCosts).Add(costEntry);
					}
					while (source.TryReadFieldHeader(costsField));
					// Assigns the property only when a new dictionary had to be created because
					// SummonCosts was null.
					if (oldSummonCosts != summonCosts)
					{
						obj.SummonCosts = summonCosts;
					}
					break;
				case 3:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedServerUnit(), source);
					obj.Count = source.ReadInt32();
					break;
				case 4:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedServerUnit(), source);
					obj.Attack = source.ReadDouble();
					break;
				case 5:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedServerUnit(), source);
					obj.HP = source.ReadDouble();
					break;
				case 6:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedServerUnit(), source);
					obj.UpgradeLevel = source.ReadInt32();
					break;
				default:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedServerUnit(), source);
					source.SkipField();
					break;
			}
		}
		if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedServerUnit(), source);
		return obj;
	}
	/// <summary>
	/// Writes ID as a 64-bit varint (field 1), IsGiftAvailable (field 2) and SeaDistance (field 3);
	/// false and zero are omitted.
	/// </summary>
	private static void Write(taltalia.model.SharedFriend obj, ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(taltalia.model.SharedFriend)) ThrowUnexpectedSubtype(typeof(taltalia.model.SharedFriend), obj.GetType());
		System.Int64 id;
		id = obj.ID;
		if (default(long) != id)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt64(id, dest);
		}
		System.Boolean isGiftAvailable;
		isGiftAvailable = obj.IsGiftAvailable;
		// A bool is written only when true, so false travels as an absent field 2.
		if (default(bool) != isGiftAvailable)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteBoolean(isGiftAvailable, dest);
		}
		int seaDistance;
		seaDistance = obj.SeaDistance;
		if (default(int) != seaDistance)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(seaDistance, dest);
		}
	}
	/// <summary>
	/// Reads the three friend fields; an absent IsGiftAvailable leaves the property as it was
	/// rather than forcing false.
	/// </summary>
	private static taltalia.model.SharedFriend Read(taltalia.model.SharedFriend obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			switch (fieldNumber)
			{
				case 1:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedFriend(), source);
					obj.ID = source.ReadInt64();
					break;
				case 2:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedFriend(), source);
					obj.IsGiftAvailable = source.ReadBoolean();
					break;
				case 3:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedFriend(), source);
					obj.SeaDistance = source.ReadInt32();
					break;
				default:
					if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedFriend(), source);
					source.SkipField();
					break;
			}
		}
		if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new taltalia.model.SharedFriend(), source);
		return obj;
	}
	private static void Write(taltalia.interfaces.ISaveable obj, ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(taltalia.interfaces.ISaveable)) ThrowUnexpectedSubtype(typeof(taltalia.interfaces.ISaveable), obj.GetType());
	}
	/// <summary>
	/// No fields are known for this type, so every field is skipped. An interface cannot be
	/// constructed, so the caller must pass an existing instance, and that instance is returned
	/// unchanged.
	/// </summary>
	private static taltalia.interfaces.ISaveable Read(taltalia.interfaces.ISaveable obj, ProtoBuf.ProtoReader source)
	{
		int fieldNumber;
		while ((fieldNumber = source.ReadFieldHeader()) > 0)
		{
			// The instance check happens on the first header, before anything is skipped, so a
			// null obj fails as soon as the message contains any field.
			if (null == obj)
			{
				ThrowCannotCreateInstance(typeof(taltalia.interfaces.ISaveable));
			}
			source.SkipField();
		}
		// Covers the empty-message case, where the loop never ran and obj was still never checked.
		if (null == obj)
		{
			ThrowCannotCreateInstance(typeof(taltalia.interfaces.ISaveable));
		}
		return obj;
	}
	/// <summary>
	/// Writes TimeEnd as field 1 and the Chickens list as repeated field-2 sub-messages encoded by
	/// the SharedChick overload.
	/// </summary>
	private static void Write(taltalia.model.SharedChickenHouse obj, ProtoBuf.ProtoWriter dest)
	{
		if (obj.GetType() != typeof(taltalia.model.SharedChickenHouse)) ThrowUnexpectedSubtype(typeof(taltalia.model.SharedChickenHouse), obj.GetType());
		System.DateTime timeEnd;
		timeEnd = obj.TimeEnd;
		// TimeEnd has no default check and is always written, even when it holds
		// default(DateTime); BclHelpers.WriteDateTime encodes it as a length-delimited value,
		// hence the String wire type.
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
		ProtoBuf.BclHelpers.WriteDateTime(timeEnd, dest);
		System.Collections.Generic.List<taltalia.model.SharedChick> chickens;
		chickens = obj.Chickens;
		// A null list writes no field 2 at all, and so does an empty list.
		if (null != chickens)
		{
			foreach (taltalia.model.SharedChick item in chickens)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
				// Each chicken is framed as its own length-delimited sub-message, and the item
				// itself is passed to StartSubItem.
				ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest);
				Write(item, dest);
				ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}

		}
	}
}
