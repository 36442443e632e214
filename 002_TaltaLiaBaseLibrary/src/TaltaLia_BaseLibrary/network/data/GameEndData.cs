/*
 * Protobuf contract for packet 4, giving the end reason and the winner's long ID.
 */
using ProtoBuf;
using taltalia.interfaces;
using taltalia.enums;

namespace taltalia.network.data
{
	[ProtoContract]
	public class GameEndData : IData
	{
		[ProtoMember(1)]
		public GameEndReason Status { get; set; }

		[ProtoMember(2)]
		public long WinnerID { get; set; }

		public override byte GetID() { return SharedCore.PACKET_GAME_END; }
	}
}
