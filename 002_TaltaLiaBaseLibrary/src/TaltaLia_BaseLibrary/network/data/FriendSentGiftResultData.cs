/*
 * Protobuf contract for packet 7, listing the friends that gifts were sent to.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model;

namespace taltalia.network.data
{
	[ProtoContract]
	public class FriendSentGiftResultData : IData
	{
		[ProtoMember(1)]
        public ICollection<SharedFriend> SentTo { get; set; }  

		public override byte GetID() { return SharedCore.PACKET_GIFTS_SENT; }
	}
}
