/*
 * Protobuf snapshot of one ability target, filled by AbilityEvent.AddStatus from a unit's ID, HP,
 * MaxHP and state.
 */
using ProtoBuf;
using taltalia.enums;

namespace taltalia.abilities
{
	/// <summary>
	/// Состояние цели после срабатывания способности
	/// </summary>
	[ProtoContract]
	public class UnitStatus
	{
		[ProtoMember(1)]
		public int ID { get; set; }

		[ProtoMember(2)]
		public double HP { get; set; }

		[ProtoMember(3)]
		public double MaxHP { get; set; }

		/// <summary>
		/// Null when AddStatus gets no effect argument.
		/// </summary>
		[ProtoMember(4)]
		public SharedAbilityEffect Effect { get; set; }

		[ProtoMember(5)]
		public UnitStateType Status { get; set; }
	}
}
