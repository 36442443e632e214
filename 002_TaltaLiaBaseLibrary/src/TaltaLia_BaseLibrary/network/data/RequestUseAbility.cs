/*
 * Protobuf contract for request 5: an ability by required ID, with optional targets and a distance
 * that reads as zero when absent.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model;

namespace taltalia.network.data
{
	[ProtoContract]
	public class RequestUseAbility : IData
	{
		[ProtoMember(1, IsRequired = true)]
		public int AbilityID { get; set; }

		[ProtoMember(2)]
		public List<SharedUnitTarget> Targets { get; set; }

		[ProtoMember(3)]
		public int Distance { get; set; }

		public override byte GetID() { return SharedCore.REQUEST_USE_ABILITY; }
	}
}
