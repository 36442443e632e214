/*
 * Protobuf contract for packet 21, carrying only the ID of the obtained rank reward.
 */
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model.inventory;

namespace taltalia.network.data
{
	[ProtoContract]
	public class RankRewardObtainData : IData
	{
		[ProtoMember(1)]
		public int RewardID { get; set; }

		public override byte GetID() { return SharedCore.PACKET_RANK_REWARD_OBTAINED; }
	}
}
