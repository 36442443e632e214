/*
 * Protobuf contract for packet 8, reporting which user IDs received an invite and an invite count.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;

namespace taltalia.network.data
{
	[ProtoContract]
	public class FriendInviteResultData : IData
	{
        [ProtoMember(1)]
        public List<long> SentTo { get; set; }
	
        [ProtoMember(2)]
		public int SentInviteCount { get; set; }

        public override byte GetID() { return SharedCore.PACKET_INVITED_FRIENDS; }
	}
}
