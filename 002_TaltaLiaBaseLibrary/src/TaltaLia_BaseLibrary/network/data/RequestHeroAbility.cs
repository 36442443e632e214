/*
 * Protobuf contract for request 9, asking to use a hero ability by ID with optional targets and a
 * sub-ID. Only the ID is marked required, and a missing sub-ID reads as zero.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model;

namespace taltalia.network.data
{
	[ProtoContract]
	public class RequestHeroAbility : IData
	{
		[ProtoMember(1, IsRequired = true)]
		public int ID { get; set; }

		[ProtoMember(2)]
		public List<SharedUnitTarget> Targets { get; set; }

		[ProtoMember(3)]
		public int SubID { get; set; }

        public override byte GetID() { return SharedCore.REQUEST_HERO_ABILITY; }
	}
}
