/*
 * Protobuf contract for request 14, carrying unit, target, event and parameter integers; none is
 * required, so any missing member reads as zero.
 */
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model;

namespace taltalia.network.data
{
	[ProtoContract]
	public class RequestUnitCustomEvent : IData
	{
		[ProtoMember(1)]
		public int UnitID { get; set; }

		[ProtoMember(2)]
		public int TargetID { get; set; }

		[ProtoMember(3)]
		public int EventID { get; set; }

		[ProtoMember(4)]
		public int Param { get; set; }

		public override byte GetID() { return SharedCore.REQUEST_UNIT_CUSTOM_EVENT; }
	}
}
