/*
 * Protobuf contract for packet 16, listing newly available gifts.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model;

namespace taltalia.network.data
{
	[ProtoContract]
	public class GiftsUpdateData : IData
	{
		[ProtoMember(1)]
		public List<SharedGift> Gifts { get; set; }

        public override byte GetID() { return SharedCore.PACKET_NEWLY_GIFTS; }
	}
}
