/*
 * Converts a family of event messages between objects and the protobuf wire format using
 * protobuf-net's ProtoReader and ProtoWriter. The EvtBase reader maps field numbers 1 to 7 to
 * concrete event subtypes. Each subtype's fields are read inside a length-delimited sub-item by
 * that type's own Read overload. The per-type Write methods emit only fields whose values differ
 * from the default. They turn ChipKind through a fixed table of wire numbers, and the per-type
 * readers turn those numbers back through the same table, so the two tables must stay in step.
 * Every reader creates its target object on first need, so a null input and an empty message both
 * yield a fresh instance.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
	public sealed partial class TaltaliaSerializer : TypeModel
	{
		/// <summary>
		/// Reads an EvtBase that may arrive as any of seven subtypes, each carried in its own
		/// field: 1 EvtExploded, 2 EvtFallTo, 3 EvtNewCell, 4 EvtNewKind, 5 EvtReshuffle, 6
		/// EvtSneaky, 7 EvtUsedCell. The returned object can differ from the one passed in, so
		/// callers must use the return value.
		/// </summary>
		private static global::taltalia.@field.events.EvtBase Read(global::taltalia.@field.events.EvtBase value, global::ProtoBuf.ProtoReader source)
		{
			int num;
			// ReadFieldHeader returns zero or less once the current message or sub-item has no
			// more fields, which ends the loop.
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1:
					{
						// If an object already exists but is not an EvtExploded, a new EvtExploded
						// is created. The old object and the new one go to ProtoReader.Merge, and
						// its result becomes value, so the target now has the subtype this field
						// names. A value that is already an EvtExploded is kept as is.
						if (value != null && !(value is global::taltalia.@field.events.EvtExploded))
						{
							global::taltalia.@field.events.EvtExploded subValue = new global::taltalia.@field.events.EvtExploded();
							global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
							value = (global::taltalia.@field.events.EvtBase)global::ProtoBuf.ProtoReader.Merge(source, value, subValue);
						}
						// When value is still null the cast yields null, and the typed Read below
						// then creates the EvtExploded itself.
						global::taltalia.@field.events.EvtExploded obj = (global::taltalia.@field.events.EvtExploded)value;
						// The subtype's fields sit inside a length-delimited sub-item.
						// StartSubItem and EndSubItem bracket the typed Read so that its loop
						// stops at the sub-item's end rather than the outer message's end.
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						value = Read(obj, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						break;
					}
				case 2:
					{
						// Same pattern as field 1, for EvtFallTo. If field 1 and then field 2 both
						// arrive, the EvtExploded read first is passed through Merge into a new
						// EvtFallTo.
						if (value != null && !(value is global::taltalia.@field.events.EvtFallTo))
						{
							global::taltalia.@field.events.EvtFallTo subValue = new global::taltalia.@field.events.EvtFallTo();
							global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
							value = (global::taltalia.@field.events.EvtBase)global::ProtoBuf.ProtoReader.Merge(source, value, subValue);
						}
						global::taltalia.@field.events.EvtFallTo obj = (global::taltalia.@field.events.EvtFallTo)value;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						value = Read(obj, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						break;
					}
				case 3:
					{
						// Same subtype switch as field 1, here for EvtNewCell.
						if (value != null && !(value is global::taltalia.@field.events.EvtNewCell))
						{
							global::taltalia.@field.events.EvtNewCell subValue = new global::taltalia.@field.events.EvtNewCell();
							global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
							value = (global::taltalia.@field.events.EvtBase)global::ProtoBuf.ProtoReader.Merge(source, value, subValue);
						}
						global::taltalia.@field.events.EvtNewCell obj = (global::taltalia.@field.events.EvtNewCell)value;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						value = Read(obj, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						break;
					}
				case 4:
					{
						// Same subtype switch for EvtNewKind. Its Read overload is the one chosen
						// by the static type of obj.
						if (value != null && !(value is global::taltalia.@field.events.EvtNewKind))
						{
							global::taltalia.@field.events.EvtNewKind subValue = new global::taltalia.@field.events.EvtNewKind();
							global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
							value = (global::taltalia.@field.events.EvtBase)global::ProtoBuf.ProtoReader.Merge(source, value, subValue);
						}
						global::taltalia.@field.events.EvtNewKind obj = (global::taltalia.@field.events.EvtNewKind)value;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						value = Read(obj, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						break;
					}
				case 5:
					{
						// Same subtype switch for EvtReshuffle.
						if (value != null && !(value is global::taltalia.@field.events.EvtReshuffle))
						{
							global::taltalia.@field.events.EvtReshuffle subValue = new global::taltalia.@field.events.EvtReshuffle();
							global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
							value = (global::taltalia.@field.events.EvtBase)global::ProtoBuf.ProtoReader.Merge(source, value, subValue);
						}
						global::taltalia.@field.events.EvtReshuffle obj = (global::taltalia.@field.events.EvtReshuffle)value;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						value = Read(obj, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						break;
					}
				case 6:
					{
						// Same subtype switch for EvtSneaky.
						if (value != null && !(value is global::taltalia.@field.events.EvtSneaky))
						{
							global::taltalia.@field.events.EvtSneaky subValue = new global::taltalia.@field.events.EvtSneaky();
							global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
							value = (global::taltalia.@field.events.EvtBase)global::ProtoBuf.ProtoReader.Merge(source, value, subValue);
						}
						global::taltalia.@field.events.EvtSneaky obj = (global::taltalia.@field.events.EvtSneaky)value;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						value = Read(obj, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						break;
					}
				case 7:
					{
						// Same subtype switch for EvtUsedCell.
						if (value != null && !(value is global::taltalia.@field.events.EvtUsedCell))
						{
							global::taltalia.@field.events.EvtUsedCell subValue = new global::taltalia.@field.events.EvtUsedCell();
							global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
							value = (global::taltalia.@field.events.EvtBase)global::ProtoBuf.ProtoReader.Merge(source, value, subValue);
						}
						global::taltalia.@field.events.EvtUsedCell obj = (global::taltalia.@field.events.EvtUsedCell)value;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						value = Read(obj, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						break;
					}
				default:
					{
						// An unknown field still forces an object to exist. A message holding only
						// unrecognised fields therefore returns a plain EvtBase rather than null.
						if (value == null)
						{
							global::taltalia.@field.events.EvtBase subValue = new global::taltalia.@field.events.EvtBase();
							global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
							value = subValue;
						}
						// SkipField consumes the unknown field's payload whatever its wire type,
						// so the next header read starts at the right place.
						source.SkipField();
						break;
					}
				}
			}
			// An empty message never enters the loop. A plain EvtBase is created here so the
			// method never returns null.
			if (value == null)
			{
				global::taltalia.@field.events.EvtBase subValue = new global::taltalia.@field.events.EvtBase();
				global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
				value = subValue;
			}
			return value;
		}
		/// <summary>
		/// Writes an EvtExploded body: Index as field 1, each Indexes entry as field 2, and Kind as
		/// field 3. Each one is left out when it holds its default value.
		/// </summary>
		private static void Write(global::taltalia.@field.events.EvtExploded message, global::ProtoBuf.ProtoWriter dest)
		{
			// Only the exact type is accepted. A subclass of EvtExploded throws here instead of
			// being written without its extra data.
			if (((object)message).GetType() != typeof(global::taltalia.@field.events.EvtExploded))
			{
				ThrowUnexpectedSubtype(typeof(global::taltalia.@field.events.EvtExploded), ((object)message).GetType());
			}
			// A zero Index is not written. The reader then leaves Index untouched, which is zero
			// on a freshly created object.
			int num = message.Index;
			if (num != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
			}
			// The list is written unpacked, with a separate field-2 header before every element. A
			// null list writes nothing, and an empty list also writes nothing because the loop has
			// no items.
			List<int> indexes = message.Indexes;
			if (indexes != null)
			{
				List<int> list = indexes;
				foreach (int item in list)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
					global::ProtoBuf.ProtoWriter.WriteInt32(item, dest);
				}
			}
			// A Kind equal to the enum's default is not written at all. Since Kind is the last
			// field, returning here skips nothing else.
			taltalia.enums.ChipKind kind = message.Kind;
			if (kind == default(taltalia.enums.ChipKind))
			{
				return;
			}
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			// Each ChipKind is written as a fixed number rather than its own underlying value. For
			// example, Blue is written as 100 and Bomb as 202, and the readers below reverse the
			// same table.
			switch (kind)
			{
			case taltalia.enums.ChipKind.None:
				ProtoWriter.WriteInt32(unchecked((int)(-1)), dest);
				break;
			case taltalia.enums.ChipKind.Blue:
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
				// A ChipKind value with no entry in the table throws. The header for field 3 has
				// already been written at that point.
				ProtoWriter.ThrowEnumException(dest, kind);
				break;
			}
		}
		/// <summary>
		/// Reads the body of an EvtExploded sub-item into value, creating the object when value is
		/// null. Fields 1 to 3 match the writer above, and any other field is skipped.
		/// </summary>
		private static global::taltalia.@field.events.EvtExploded Read(global::taltalia.@field.events.EvtExploded value, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				int num2;
				switch (num)
				{
				case 1:
					// The object is created only when the first field arrives. It is registered
					// with the reader by NoteObject before any data is put into it.
					if (value == null)
					{
						global::taltalia.@field.events.EvtExploded subValue = new global::taltalia.@field.events.EvtExploded();
						global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
						value = subValue;
					}
					value.Index = source.ReadInt32();
					break;
				case 2:
				{
					if (value == null)
					{
						global::taltalia.@field.events.EvtExploded subValue = new global::taltalia.@field.events.EvtExploded();
						global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
						value = subValue;
					}
					// list2 keeps a reference to the list the object had before reading. This lets
					// the code below tell whether a new list was made and has to be stored back.
					List<int> indexes3 = value.Indexes;
					List<int> list2 = indexes3;
					if (indexes3 == null)
					{
						indexes3 = new List<int>();
					}
					// Both encodings are accepted: unpacked, where each element has its own
					// header, and packed, where one length-delimited field of type String holds
					// all the elements.
					if (source.WireType != global::ProtoBuf.WireType.String)
					{
						// After the first element, TryReadFieldHeader keeps reading as long as the
						// next header has the same field number. For example, with Indexes [4, 7]
						// written by the writer above, the code adds 4, sees another field 2, adds
						// 7, then stops at the next different field.
						num2 = source.FieldNumber;
						do
						{
							indexes3.Add(source.ReadInt32());
						}
						while (source.TryReadFieldHeader(num2));
					}
					else
					{
						// For the packed form, values are read until the sub-item runs out, which
						// is what HasSubValue checks.
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
						{
							indexes3.Add(source.ReadInt32());
						}
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
					}
					// If the object already had a list, items were appended to it in place and
					// nothing is reassigned. Only a list created here is stored into Indexes.
					list2 = ((list2 != indexes3) ? indexes3 : null);
					if (list2 != null)
					{
						value.Indexes = list2;
					}
					break;
				}
				case 3:
				{
					if (value == null)
					{
						global::taltalia.@field.events.EvtExploded subValue = new global::taltalia.@field.events.EvtExploded();
						global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
						value = subValue;
					}
					// Turns the wire number back into ChipKind using the reverse of the writer's
					// table. For example, 203 becomes Lightning and -1 becomes None.
					num2 = source.ReadInt32();
					global::taltalia.enums.ChipKind kind;
					switch (num2)
					{
					case -1:
						kind = global::taltalia.enums.ChipKind.None;
						break;
					case 100:
						kind = global::taltalia.enums.ChipKind.Blue;
						break;
					case 101:
						kind = global::taltalia.enums.ChipKind.Green;
						break;
					case 102:
						kind = global::taltalia.enums.ChipKind.Purple;
						break;
					case 103:
						kind = global::taltalia.enums.ChipKind.Red;
						break;
					case 104:
						kind = global::taltalia.enums.ChipKind.RedSpecial;
						break;
					case 105:
						kind = global::taltalia.enums.ChipKind.Empty;
						break;
					case 106:
						kind = global::taltalia.enums.ChipKind.Chest;
						break;
					case 107:
						kind = global::taltalia.enums.ChipKind.Dreaminess;
						break;
					case 201:
						kind = global::taltalia.enums.ChipKind.Arrow;
						break;
					case 202:
						kind = global::taltalia.enums.ChipKind.Bomb;
						break;
					case 203:
						kind = global::taltalia.enums.ChipKind.Lightning;
						break;
					case 204:
						kind = global::taltalia.enums.ChipKind.Hammer;
						break;
					case 205:
						kind = global::taltalia.enums.ChipKind.BlueBonus;
						break;
					case 206:
						kind = global::taltalia.enums.ChipKind.GreenBonus;
						break;
					case 207:
						kind = global::taltalia.enums.ChipKind.PurpleBonus;
						break;
					case 208:
						kind = global::taltalia.enums.ChipKind.RedBonus;
						break;
					case 209:
						kind = global::taltalia.enums.ChipKind.HelmetBonus;
						break;
					case 210:
						kind = global::taltalia.enums.ChipKind.PipeBonus;
						break;
					case 211:
						kind = global::taltalia.enums.ChipKind.BonusDreaminess;
						break;
					case 212:
						kind = global::taltalia.enums.ChipKind.BonusChest;
						break;
					case 213:
						kind = global::taltalia.enums.ChipKind.LightningToUnit;
						break;
					default:
						// An unlisted number throws. The assignment after the throw only gives
						// kind a value on that path.
						source.ThrowEnumException(typeof(global::taltalia.enums.ChipKind), num2);
						kind = default(global::taltalia.enums.ChipKind);
						break;
					}
					value.Kind = kind;
					break;
				}
				default:
					// An unknown field still creates the object, then its payload is skipped.
					if (value == null)
					{
						global::taltalia.@field.events.EvtExploded subValue = new global::taltalia.@field.events.EvtExploded();
						global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
						value = subValue;
					}
					source.SkipField();
					break;
				}
			}
			// An empty sub-item never runs the loop. A new EvtExploded is created here so the
			// result is never null.
			if (value == null)
			{
				global::taltalia.@field.events.EvtExploded subValue = new global::taltalia.@field.events.EvtExploded();
				global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
				value = subValue;
			}
			return value;
		}
		/// <summary>
		/// Writes an EvtFallTo body as two integers, Index in field 1 and To in field 2. Either is
		/// left out when it is zero, and only the exact type is accepted.
		/// </summary>
		private static void Write(global::taltalia.@field.events.EvtFallTo message, global::ProtoBuf.ProtoWriter dest)
		{
			if (((object)message).GetType() != typeof(global::taltalia.@field.events.EvtFallTo))
			{
				ThrowUnexpectedSubtype(typeof(global::taltalia.@field.events.EvtFallTo), ((object)message).GetType());
			}
			int num = message.Index;
			if (num != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
			}
			// num is reused for To. A zero To is omitted just like a zero Index.
			num = message.To;
			if (num != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
			}
		}
		/// <summary>
		/// Reads an EvtFallTo body, creating the object on the first field or at the end if none
		/// arrived. A field that is missing leaves the matching property unchanged.
		/// </summary>
		private static global::taltalia.@field.events.EvtFallTo Read(global::taltalia.@field.events.EvtFallTo value, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				int num2;
				switch (num)
				{
				case 1:
					if (value == null)
					{
						global::taltalia.@field.events.EvtFallTo subValue = new global::taltalia.@field.events.EvtFallTo();
						global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
						value = subValue;
					}
					value.Index = source.ReadInt32();
					break;
				case 2:
					if (value == null)
					{
						global::taltalia.@field.events.EvtFallTo subValue = new global::taltalia.@field.events.EvtFallTo();
						global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
						value = subValue;
					}
					// To is read as a plain int32 with no mapping table.
					num2 = source.ReadInt32();
					value.To = num2;
					break;
				default:
					// Unknown fields are skipped, but the object is still created.
					if (value == null)
					{
						global::taltalia.@field.events.EvtFallTo subValue = new global::taltalia.@field.events.EvtFallTo();
						global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
						value = subValue;
					}
					source.SkipField();
					break;
				}
			}
			// Fallback for an empty sub-item, so a new EvtFallTo is returned instead of null.
			if (value == null)
			{
				global::taltalia.@field.events.EvtFallTo subValue = new global::taltalia.@field.events.EvtFallTo();
				global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
				value = subValue;
			}
			return value;
		}
		/// <summary>
		/// Writes an EvtNewCell body: Index in field 1 and Kind in field 2, using the same ChipKind
		/// number table as EvtExploded. Defaults are omitted, and only the exact type is accepted.
		/// </summary>
		private static void Write(global::taltalia.@field.events.EvtNewCell message, global::ProtoBuf.ProtoWriter dest)
		{
			if (((object)message).GetType() != typeof(global::taltalia.@field.events.EvtNewCell))
			{
				ThrowUnexpectedSubtype(typeof(global::taltalia.@field.events.EvtNewCell), ((object)message).GetType());
			}
			int num = message.Index;
			if (num != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
			}
			// Kind here goes in field 2, not field 3 as in EvtExploded. The default enum value
			// returns early and writes nothing.
			taltalia.enums.ChipKind kind = message.Kind;
			if (kind == default(taltalia.enums.ChipKind))
			{
				return;
			}
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			switch (kind)
			{
			case taltalia.enums.ChipKind.None:
				ProtoWriter.WriteInt32(unchecked((int)(-1)), dest);
				break;
			case taltalia.enums.ChipKind.Blue:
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
				// A ChipKind missing from the table throws after the field-2 header has already
				// been written.
				ProtoWriter.ThrowEnumException(dest, kind);
				break;
			}
		}
		/// <summary>
		/// Reads an EvtNewCell body. Field 1 is Index and field 2 is Kind, mapped back through the
		/// shared ChipKind table. Other fields are skipped, and the object is created lazily.
		/// </summary>
		private static global::taltalia.@field.events.EvtNewCell Read(global::taltalia.@field.events.EvtNewCell value, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				int num2;
				switch (num)
				{
				case 1:
					if (value == null)
					{
						global::taltalia.@field.events.EvtNewCell subValue = new global::taltalia.@field.events.EvtNewCell();
						global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
						value = subValue;
					}
					value.Index = source.ReadInt32();
					break;
				case 2:
				{
					if (value == null)
					{
						global::taltalia.@field.events.EvtNewCell subValue = new global::taltalia.@field.events.EvtNewCell();
						global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
						value = subValue;
					}
					// The same reverse table as in the EvtExploded reader. For example, 105
					// becomes Empty and 213 becomes LightningToUnit.
					num2 = source.ReadInt32();
					global::taltalia.enums.ChipKind kind;
					switch (num2)
					{
					case -1:
						kind = global::taltalia.enums.ChipKind.None;
						break;
					case 100:
						kind = global::taltalia.enums.ChipKind.Blue;
						break;
					case 101:
						kind = global::taltalia.enums.ChipKind.Green;
						break;
					case 102:
						kind = global::taltalia.enums.ChipKind.Purple;
						break;
					case 103:
						kind = global::taltalia.enums.ChipKind.Red;
						break;
					case 104:
						kind = global::taltalia.enums.ChipKind.RedSpecial;
						break;
					case 105:
						kind = global::taltalia.enums.ChipKind.Empty;
						break;
					case 106:
						kind = global::taltalia.enums.ChipKind.Chest;
						break;
					case 107:
						kind = global::taltalia.enums.ChipKind.Dreaminess;
						break;
					case 201:
						kind = global::taltalia.enums.ChipKind.Arrow;
						break;
					case 202:
						kind = global::taltalia.enums.ChipKind.Bomb;
						break;
					case 203:
						kind = global::taltalia.enums.ChipKind.Lightning;
						break;
					case 204:
						kind = global::taltalia.enums.ChipKind.Hammer;
						break;
					case 205:
						kind = global::taltalia.enums.ChipKind.BlueBonus;
						break;
					case 206:
						kind = global::taltalia.enums.ChipKind.GreenBonus;
						break;
					case 207:
						kind = global::taltalia.enums.ChipKind.PurpleBonus;
						break;
					case 208:
						kind = global::taltalia.enums.ChipKind.RedBonus;
						break;
					case 209:
						kind = global::taltalia.enums.ChipKind.HelmetBonus;
						break;
					case 210:
						kind = global::taltalia.enums.ChipKind.PipeBonus;
						break;
					case 211:
						kind = global::taltalia.enums.ChipKind.BonusDreaminess;
						break;
					case 212:
						kind = global::taltalia.enums.ChipKind.BonusChest;
						break;
					case 213:
						kind = global::taltalia.enums.ChipKind.LightningToUnit;
						break;
					default:
						// An unlisted wire number throws, and kind is given the default value only
						// so that every path assigns it.
						source.ThrowEnumException(typeof(global::taltalia.enums.ChipKind), num2);
						kind = default(global::taltalia.enums.ChipKind);
						break;
					}
					value.Kind = kind;
					break;
				}
				default:
					// Even an unknown field forces the object to exist before its payload is
					// skipped.
					if (value == null)
					{
						global::taltalia.@field.events.EvtNewCell subValue = new global::taltalia.@field.events.EvtNewCell();
						global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
						value = subValue;
					}
					source.SkipField();
					break;
				}
			}
			// An empty sub-item still returns a new EvtNewCell, never null.
			if (value == null)
			{
				global::taltalia.@field.events.EvtNewCell subValue = new global::taltalia.@field.events.EvtNewCell();
				global::ProtoBuf.ProtoReader.NoteObject(subValue, source);
				value = subValue;
			}
			return value;
		}
		/// <summary>
		/// Writes an EvtNewKind body with the same layout as EvtNewCell: Index in field 1 and Kind
		/// in field 2. Zero and default values are omitted, and only the exact type is accepted.
		/// </summary>
		private static void Write(global::taltalia.@field.events.EvtNewKind message, global::ProtoBuf.ProtoWriter dest)
		{
			if (((object)message).GetType() != typeof(global::taltalia.@field.events.EvtNewKind))
			{
				ThrowUnexpectedSubtype(typeof(global::taltalia.@field.events.EvtNewKind), ((object)message).GetType());
			}
			int num = message.Index;
			if (num != 0)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
			}
			// The default ChipKind ends the method without writing field 2.
			taltalia.enums.ChipKind kind = message.Kind;
			if (kind == default(taltalia.enums.ChipKind))
			{
				return;
			}
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			switch (kind)
			{
			// Same ChipKind-to-number table as the other writers. For example, None goes out as -1
			// and Hammer as 204.
			case taltalia.enums.ChipKind.None:
				ProtoWriter.WriteInt32(unchecked((int)(-1)), dest);
				break;
			case taltalia.enums.ChipKind.Blue:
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
				// Values outside the table throw after the field-2 header is written.
				ProtoWriter.ThrowEnumException(dest, kind);
				break;
			}
		}
	}
