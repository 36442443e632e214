using ProtoBuf;
using System.Collections.Generic;
using taltalia.model;

namespace taltalia.abilities.events {
	/// <summary>
	/// Событие способности, которое затрагивает группу юнитов 
	/// отправляется на клиента от сервера в одном экземпляре
	/// и там анализируется и запускает анимацию для каждой цели
	/// </summary>
	[ProtoContract]
	public class AbilityEvent {
		public AbilityEvent() {

		}

		/// <summary>
		/// Колдун, вызвавший способность
		/// </summary>
		[ProtoMember(1)]
		public int AttackerID { get; set; }

		/// <summary>
		/// Идентификатор способности
		/// </summary>
		[ProtoMember(2)]
		public int AbilityID { get; set; }

		/// <summary>
		/// Цели для которых сработала
		/// </summary>
		[ProtoMember(3)]
		public List<UnitStatus> Targets { get; set; }

		/// <summary>
		/// в течении скольки секунд действует эффект
		/// </summary>
		[ProtoMember(4)]
		public int Seconds { get; set; }

		/// <summary>
		/// Дополнительный параметр
		/// </summary>
		[ProtoMember(5)]
		public int SubParam { get; set; }

		public void AddStatus(UnitStatus us) {
			if (Targets == null) Targets = new List<UnitStatus>();
			Targets.Add(us);
		}

		public void AddStatus(SharedArenaUnit unit, SharedAbilityEffect effect = null) {
			if (Targets == null) Targets = new List<UnitStatus>();
			Targets.Add(new UnitStatus { ID = unit.ID, HP = unit.HP, MaxHP = unit.MaxHP,Status = unit.StateType, Effect = effect });
		}
	}
}
