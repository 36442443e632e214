/*
 * Protobuf contract for packet 9, listing the chicks that result when a chick is opened.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model;

namespace taltalia.network.data
{
	[ProtoContract]
	public class ChickOpenResultData : IData
	{
		[ProtoMember(1)]
		public List<SharedChick> Chicks { get; set; }

        public override byte GetID() { return SharedCore.PACKET_CHICK_OPENED; }
	}
}
