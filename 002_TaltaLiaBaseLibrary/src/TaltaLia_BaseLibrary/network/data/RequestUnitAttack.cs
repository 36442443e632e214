/*
 * Protobuf contract for request 12 with four required members: attacker, target, a position value
 * and the attack type. All four are written even when they hold zero or the enum's default value.
 */
using System;
using ProtoBuf;
using taltalia.interfaces;
using taltalia.model;
using taltalia.enums;

namespace taltalia.network.data
{
	[ProtoContract]
	public class RequestUnitAttack : IData
	{
		[ProtoMember(1, IsRequired = true)]
		public int UnitID { get; set; }

		[ProtoMember(2, IsRequired = true)]
		public int TargetID { get; set; }

		[ProtoMember(3, IsRequired = true)]
		public int UnitPosition { get; set; }

        [ProtoMember(4, IsRequired = true)]
        public AttackType Type { get; set; }

        public override byte GetID() { return SharedCore.REQUEST_UNIT_ATTACK; }
	}
}
