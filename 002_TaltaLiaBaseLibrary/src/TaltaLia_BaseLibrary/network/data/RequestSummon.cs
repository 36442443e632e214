/*
 * Protobuf contract for request 11, pairing a summon type with an ID; both are required, so a zero
 * ID still goes on the wire.
 */
using System;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.enums;

namespace taltalia.network.data
{
	[ProtoContract]
	public class RequestSummon : IData
	{
		[ProtoMember(1, IsRequired = true)]
        public SummonType Type { get; set; }

        [ProtoMember(2, IsRequired = true)]
		public int ID { get; set; }

        public override byte GetID() { return SharedCore.REQUEST_SUMMON; }

	}
}
