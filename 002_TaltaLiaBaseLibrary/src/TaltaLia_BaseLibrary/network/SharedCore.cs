/*
 * Holds the byte codes that identify each message kind, and turns message objects into bytes and
 * back. Server packets and client requests use two separate numbering ranges that overlap: 1
 * through 35 for packets, 1 through 17 plus 255 for requests. A code therefore only has a meaning
 * together with the direction it travels in. Outgoing objects go through the injected
 * IDataSerializer. Incoming data is read straight from a byte-keyed parameter dictionary with
 * protobuf-net.
 */
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using taltalia.interfaces;

namespace taltalia.network
{
	public class SharedCore
	{
		/// <summary>
		/// Codes returned by GetID of the data classes sent to clients; each value must stay unique
		/// within this group and unchanged once receivers depend on it.
		/// </summary>
		public const byte PACKET_PLAYER_STATUS    = 1;
		public const byte PACKET_ERROR            = 2;
		public const byte PACKET_GAME_START       = 3;
		public const byte PACKET_GAME_END         = 4;
		public const byte PACKET_GAME_TURN        = 5;
		public const byte PACKET_AUTH_RESPONSE    = 6;
		public const byte PACKET_GIFTS_SENT       = 7;
		public const byte PACKET_INVITED_FRIENDS  = 8;
		public const byte PACKET_CHICK_OPENED     = 9;
		public const byte PACKET_USE_FRIEND_REWARD= 10;
		public const byte PACKET_SUMMONED_UNIT    = 11;
		public const byte PACKET_UNIT_ATTACK      = 12;
		public const byte PACKET_GAME_TURN_TIMEOUT= 13;
		public const byte PACKET_USED_ABILITY     = 14;
		public const byte PACKET_RECEIVE_GIFT_REWARD = 15;
		public const byte PACKET_NEWLY_GIFTS = 16;
		public const byte PACKET_COLLECTIONS_UPDATE = 17;
		public const byte PACKET_COLLECTION_EXCHANGED = 18;
		public const byte PACKET_ARENA_JOINED = 19;
		public const byte PACKET_GAME_TURN_START = 20;
		public const byte PACKET_RANK_REWARD_OBTAINED = 21;
		public const byte PACKET_UNIT_CUSTOM_EVENT = 22;
		public const byte PACKET_GAME_ABILITY_UPDATE = 23;
		public const byte PACKET_UNITS_REMOVED = 24;
		public const byte PACKET_HERO_EFFECT_STOP = 25;
		public const byte PACKET_HERO_USED_ABIL = 26;
		public const byte PACKET_STOLEN_CHIP_EFFECT = 27;
		public const byte PACKET_TRAP_CELL_EFFECT = 28;
		public const byte PACKET_TRAP_DAMAGE = 29;
		public const byte PACKET_SUMMONED_TUNNEL = 30;
		public const byte PACKET_UNIT_ENTERED_TUNNEL = 31;
		public const byte PACKET_SEADISTANCE_UPDATE = 32;
		public const byte PACKET_GAME_AWAIT = 33;
		public const byte PACKET_CHEST_UNIT = 34;
		public const byte PACKET_CLOUD_UNIT = 35;

		/// <summary>
		/// Codes for client-to-server messages; they reuse the numbers of the packet group, so
		/// requests and packets can only be told apart by direction.
		/// </summary>
		public const byte REQUEST_JOIN_ARENA      = 1;
		public const byte REQUEST_RECEIVE_GIFT    = 2;
		public const byte REQUEST_TURN            = 3;
		public const byte REQUEST_UNIT_ABILITY    = 4;
		public const byte REQUEST_USE_ABILITY     = 5;
		public const byte REQUEST_AUTH            = 6;
		public const byte REQUEST_SEND_GIFTS      = 7;
		public const byte REQUEST_INVITE_FRIENDS  = 8;
		public const byte REQUEST_HERO_ABILITY    = 9;
		public const byte REQUEST_TAKE_FRIEND_REWARD = 10;
		public const byte REQUEST_SUMMON = 11;
		public const byte REQUEST_UNIT_ATTACK = 12;
		public const byte REQUEST_TRIGGER = 13;
		public const byte REQUEST_UNIT_CUSTOM_EVENT = 14;
		public const byte REQUEST_HERO_ABILITY_STOP = 15;
		public const byte REQUEST_MARK_CELL_AS_TRAP = 16;
		public const byte REQUEST_UNIT_ENTER_TUNNEL = 17;

		/// <summary>
		/// Sits at the top of the byte range, apart from the sequential request codes.
		/// </summary>
		public const byte REQUEST_TRIGGER_ADMIN = 255;

		/// <summary>
		/// Used only for outgoing data; ParseData reads with protobuf-net directly and does not go
		/// through it.
		/// </summary>
		private readonly IDataSerializer serializer;

		public SharedCore(IDataSerializer serializer)
		{
			this.serializer = serializer;
		}

		/// <summary>
		/// The wire format depends entirely on which IDataSerializer was passed to the constructor.
		/// </summary>
		public byte[] SerializeToStream(object o)
		{
			return serializer.SerializeObject(o);
		}

		/// <summary>
		/// Looks only at the entry under key 1 and deserializes its bytes as T; when that key is
		/// absent the result is default(T), which is null for the data classes.
		/// </summary>
		public T ParseData<T>(Dictionary<byte, object> parameters)
		{
			if (parameters.ContainsKey(SharedCore.PACKET_PLAYER_STATUS))
			{
				// The stored value must be a byte array: for any other type the as cast yields
				// null, and the MemoryStream constructor then throws.
				using (MemoryStream m = new MemoryStream(parameters[SharedCore.PACKET_PLAYER_STATUS] as byte[]))
				{
					return Serializer.Deserialize<T>(m);
				}
			}

			return default(T);
		}
	}
}
