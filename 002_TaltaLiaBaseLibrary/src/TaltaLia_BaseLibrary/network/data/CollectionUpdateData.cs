/*
 * Protobuf contract for packet 17, which sends the whole collections field to the client.
 */
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model.collections;

namespace taltalia.network.data
{
	[ProtoContract]
	public class CollectionUpdateData : IData
	{
		[ProtoMember(1)]
		public SharedCollectionsField Collections { get; set; }

        public override byte GetID() { return SharedCore.PACKET_COLLECTIONS_UPDATE; }
	}
}
