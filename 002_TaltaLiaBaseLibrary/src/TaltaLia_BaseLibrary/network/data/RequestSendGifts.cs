/*
 * Protobuf contract for request 7, listing the long IDs of the friends to send gifts to.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;

namespace taltalia.network.data
{
	[ProtoContract]
	public class RequestSendGifts : IData
	{
		[ProtoMember(1, IsRequired = true)]
        public List<long> Friends { get; set; }

        public override byte GetID() { return SharedCore.REQUEST_SEND_GIFTS; }
	}
}
