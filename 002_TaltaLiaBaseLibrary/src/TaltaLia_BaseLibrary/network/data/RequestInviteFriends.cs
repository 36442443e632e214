/*
 * Protobuf contract for request 8, carrying the long IDs of the friends to invite.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;

namespace taltalia.network.data
{
	[ProtoContract]
	public class RequestInviteFriends : IData
	{
		[ProtoMember(1, IsRequired = true)]
        public ICollection<long> Friends { get; set; }

        public override byte GetID() { return SharedCore.REQUEST_INVITE_FRIENDS; }
	}
}
