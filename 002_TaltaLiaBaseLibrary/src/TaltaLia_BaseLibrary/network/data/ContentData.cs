/*
 * Protobuf contract nested inside the authentication reply; it has no GetID, so it never travels
 * as a packet of its own.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace taltalia.network.data
{
	[ProtoContract]
	public class ContentData
	{
		[ProtoMember(1)]
		public List<int> FriendRewardIds { get; set; }
	}
}
