/*
 * Protobuf contract for the arena-joined packet, code 19, carrying the player's army, game counts,
 * own rank, a top list and rank reward state.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model;


namespace taltalia.network.data
{
	[ProtoContract]
	public class ArenaJoinedData : IData
	{
		[ProtoMember(1)]
		public SharedArmy Army { get; set; }
		[ProtoMember(2)]
		public bool IsNew { get; set; }
		[ProtoMember(3)]
		public int Games { get; set; }
		[ProtoMember(4)]
		public int GamesWon { get; set; }
		[ProtoMember(5)]
		public SharedRankedFighter MyRank { get; set; }
		/// <summary>
		/// An empty list sends no entries, so protobuf-net can hand it to the reader as null.
		/// </summary>
		[ProtoMember(6)]
		public List<SharedRankedFighter> Top3 { get; set; }

		[ProtoMember(7)]
		public bool CanUseRankReward { get; set; }
		[ProtoMember(8)]
		public int RankRewardID { get; set; }

		public override byte GetID() { return SharedCore.PACKET_ARENA_JOINED; }
	}
}
