/*
 * Protobuf contract for packet 15, answering a gift claim with the granted inventory item and an
 * index.
 */
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model.inventory;

namespace taltalia.network.data
{
	[ProtoContract]
	public class ReceiveGiftRewardData : IData
	{
		[ProtoMember(1)]
		public SharedInventoryItem Item { get; set; }

		[ProtoMember(2)]
		public int Index { get; set; }

		public override byte GetID() { return SharedCore.PACKET_RECEIVE_GIFT_REWARD; }
	}
}
