/*
 * Protobuf contract for packet 12, reporting the attacker and target IDs, the resulting HP and
 * damage as doubles, the triggered ability events, and whether the attack was evaded or critical.
 */
using System.Collections.Generic;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model;
using taltalia.enums;
using taltalia.abilities.events;

namespace taltalia.network.data
{
	[ProtoContract]
	public class UnitAttackResultData : IData
	{
		[ProtoMember(1)]
		public int AttackerID { get; set; }
		[ProtoMember(2)]
		public int TargetID { get; set; }

		[ProtoMember(3)]
		public double HP { get; set; }
		[ProtoMember(4)]
		public double Damage { get; set; }

		[ProtoMember(5)]
		public List<AbilityEvent> Abilities { get; set; }

		[ProtoMember(6)]
		public bool Evaded { get; set; }
		[ProtoMember(7)]
		public bool Crit { get; set; }

        public override byte GetID() { return SharedCore.PACKET_UNIT_ATTACK; }
	}
}
