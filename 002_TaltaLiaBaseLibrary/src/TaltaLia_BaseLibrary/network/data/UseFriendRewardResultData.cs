/*
 * Protobuf contract for packet 10, returning the ID of the friend reward that was used.
 */
using ProtoBuf;
using taltalia.interfaces;

namespace taltalia.network.data
{
	[ProtoContract]
	public class UseFriendRewardResultData : IData
	{
		[ProtoMember(1)]
		public int RewardID { get; set; }

        public override byte GetID() { return SharedCore.PACKET_USE_FRIEND_REWARD; }
	}
}
