using ProtoBuf;
using System;
using taltalia.abilities.logic;
using taltalia.model;
using taltalia.enums;

namespace taltalia.abilities
{
	/// <summary>
	/// Временные свойства(эффекты) по типу аркхемских стелсов которые
	/// изменяют координаты атаки в арене
	/// </summary>
	[ProtoContract]
	public class SharedAbilityEffect
	{
		public const int UNLIMIT = -1;
		/// <summary>
		/// Способность
		/// </summary>
		[ProtoMember(1)]
		public int ID { get; set; }

		/// <summary>
		/// Модификатор урона, которым изменяем то количество урона который останется
		/// умножая на число полученное от модификатора (если от 0 до 1)
		/// примеры 0.8 останется 80% урона, 0.2 останется 20% урона
		/// </summary>
		[ProtoMember(2)]
		public double DamageMul { get; set; }

		/// <summary>
		/// В течении скольки секунд будет действовать эффект
		/// </summary>
		[ProtoMember(3)]
		public int Seconds { get; set; }

		/// <summary>
		/// Количество ходов в течение которых будет действовать данный эффект
		/// </summary>
		[ProtoMember(4)]
		public int StackCount { get; set; }

		/// <summary>
		/// Модификатор урона, которым изменяем то количество урона который останется
		/// Умножая результат damage на это значение (damage/DamageDiv)
		/// примеры 3 останется третья часть урона, 16 останется 16-я часть урона
		/// </summary>
		public double DamageDiv { get; set; }

		/// <summary>
		/// Логика способности, создавшей эффект
		/// </summary>
		public AbilityLogic abilityLogic;

		/// <summary>
		/// Периодический урон
		/// </summary>
		public double DotDamage;

		/// <summary>
		/// Множитель вероятности события на котором основана способность
		/// </summary>
		public double ChanceMul;

		/// <summary>
		/// Модификатор брони
		/// </summary>
		public double ArmorMul;

		/// <summary>
		/// Регенерация здоровья
		/// </summary>
		public double HealthReg;

		public AbilityLogic Skill { get; set; }

		public int CooldownSeconds;

		public Action<SharedArenaUnit> OnEnd;
		public Action<SharedArenaUnit> OnStart;

		public bool IsRemovedUponReceiveDamage;



		public void SetOnEnd(Action<SharedArenaUnit> evt)
		{
			OnEnd = evt;
		}

		public void SetOnStart(Action<SharedArenaUnit> evt)
		{
			OnStart = evt;
		}
	}
}
