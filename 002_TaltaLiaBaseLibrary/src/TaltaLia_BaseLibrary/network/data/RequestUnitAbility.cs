/*
 * Protobuf contract for request 4. The acting unit's ID and the ability ID are required. The
 * target list and sub-ID are optional, and a missing sub-ID reads as zero.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model;

namespace taltalia.network.data
{
	[ProtoContract]
	public class RequestUnitAbility : IData
	{
		[ProtoMember(1, IsRequired = true)]
		public int UnitID { get; set; }

		[ProtoMember(2, IsRequired = true)]
		public int ID { get; set; }

		[ProtoMember(3)]
		public List<SharedUnitTarget> Targets { get; set; }

		[ProtoMember(4)]
		public int SubID { get; set; }

        public override byte GetID() { return SharedCore.REQUEST_UNIT_ABILITY; }
	}
}
