/*
 * Protobuf contract for the reply to an authentication request, bundling the player's ID and
 * counters, friend and invite lists, gifts, collections, inventory items and nested content data.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model;
using taltalia.enums;
using taltalia.model.collections;
using taltalia.model.inventory;

namespace taltalia.network.data
{
	[ProtoContract]
	public class AuthResponseData : IData
	{
		[ProtoMember(1)]
		public long ID { get; set; }

		[ProtoMember(2)]
		public int Teeth { get; set; }

		[ProtoMember(3)]
        public List<SharedFriend> Friends { get; set; }

		[ProtoMember(4)]
        public List<long> InvitedUsers { get; set; }

		[ProtoMember(5)]
		public SharedChickenHouse ChickenHouse { get; set; }

		/// <summary>
		/// The date travels as text, so sender and receiver must agree on its string format.
		/// </summary>
		[ProtoMember(6)]
		public string DateNow { get; set; }

		[ProtoMember(7)]
		public int SentFriendInviteTaken { get; set; }

		[ProtoMember(8)]
		public ContentData CData { get; set; }

		[ProtoMember(9)]
		public List<SharedGift> Gifts { get; set; }

		[ProtoMember(10)]
		public SharedCollectionsField Collections { get; set; }

		[ProtoMember(11)]
		public List<SharedInventoryItem> Items { get; set; }

		/// <summary>
		/// New members take the next free tag, so older readers skip them instead of misreading
		/// them.
		/// </summary>
		[ProtoMember(12)]
		public int SentFriendInviteCount { get; set; }

        public override byte GetID() { return SharedCore.PACKET_AUTH_RESPONSE; }
	}
}
