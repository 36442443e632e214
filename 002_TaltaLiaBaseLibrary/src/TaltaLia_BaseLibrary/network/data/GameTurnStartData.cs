/*
 * Protobuf contract for packet 20, giving the turn's ID and its time value.
 */
using ProtoBuf;
using taltalia.interfaces;

namespace taltalia.network.data
{
	[ProtoContract]
	public class GameTurnStartData : IData
	{
		[ProtoMember(1)]
		public long TurnID { get; set; }
		[ProtoMember(2)]
		public int TurnTime { get; set; }

		public override byte GetID() { return SharedCore.PACKET_GAME_TURN_START; }
	}
}
