/*
 * Protobuf contract for packet 18, the result of a collection exchange: the inventory items
 * involved and an item ID.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model.inventory;

namespace taltalia.network.data
{
	[ProtoContract]
	public class CollectionExchangedData : IData
	{
		[ProtoMember(1)]
		public List<SharedInventoryItem> Items { get; set; }
		[ProtoMember(2)]
		public int ItemID { get; set; }

		public override byte GetID() { return SharedCore.PACKET_COLLECTION_EXCHANGED; }
	}
}
