using taltalia.abilities.events;
using taltalia.enums;
using taltalia.model;
using System.Linq;
using taltalia.abilities.logic;
using System.Collections.Generic;
using System;
using System.Diagnostics;

namespace taltalia.abilities.logic
{
    public class RageAbilityData
    {
        public int targetID;
        public int stackCount;
        public DateTime timeLastAttack;

        public RageAbilityData()
        {
            
        }
    }

	/// <summary>
	/// Abstract ability logic.
	/// </summary>
	public abstract class AbilityLogic {
		/// <summary>
		/// abilityId
		/// </summary>
		public int ID { get; private set; }

		public int Chance { get; private set; }

		/// <summary>
		/// Длительность кулдауна данной способности
		/// </summary>
		public int CooldownSec { get; private set; }

        public AbilityLogic(int abilityId, int chance, Dictionary<string, string> parameters)
        {
			ID = abilityId;
			Chance = chance;

            if (parameters != null)
            {
                foreach (var item in parameters)
                {
                    switch (item.Key)
                    {
                        case "CD":

                            CooldownSec = ParseInt(item.Value);

                            break;
                    }
                }
            }
        }

		/// <summary>
		/// Проверка на кулдаун
		/// </summary>
		/// <param name="effect">Effect.</param>
		protected void VerifyCooldown(SharedAbilityEffect effect)
		{
			if (CooldownSec != 0)
			{
                effect.CooldownSeconds = CooldownSec;
			}
		}

        public virtual void OnUse(SharedGame game, SharedArenaUnit attacker, taltalia.network.data.RequestUnitAbility data)
        {

        }
		/// <summary>
		/// На сервере по запросу используем способность и создаем события ... и вычитаем нужную позицию из кармана
		/// </summary>
		/// <param name="game">Игра</param>
		public virtual void OnUse(SharedGame game, SharedArenaUnit attacker, List<SharedUnitTarget> targets, taltalia.network.data.RequestUnitAbility data) {}

		/// <summary>
		/// Вызывается клиентом в случае если событие активации способности характерно для двух клиентов сразу
		/// </summary>
		public virtual void OnUse(SharedGame game, List<SharedUnitTarget> targets, taltalia.network.data.RequestUseAbility data) {}

		/// <summary>
		/// Когда герой использует способность
		/// </summary>
		/// <remarks>
		/// Выполняется на игровом сервере для скилов боссов и для боевых скилов героя
		/// также выполяется через определенный интервал при отсутствии смены героя
		/// </remarks>
		public virtual void OnUseHero(SharedGame game, SharedArenaUnit hero, taltalia.network.data.RequestHeroAbility data, HeroAbilityUpgradeTemplate upgrade) {}
		public virtual void OnUseHero(SharedGame game, SharedArenaUnit hero, List<SharedUnitTarget> targets, taltalia.network.data.RequestHeroAbility data, HeroAbilityUpgradeTemplate upgrade) {}

		/// <summary>
		/// Когда зонтично умирает юнит
		/// </summary>
		public virtual void OnOwnerDeath(SharedGame game, SharedArenaUnit owner) { }

        /// <summary>
        /// Когда юнит появился на арене
        /// </summary>
        public virtual void OnOwnerSpawn(SharedGame game, SharedArenaUnit owner) { }

		/// <summary>
		/// Обработка свойств в начале игры
		/// </summary>
		public virtual void OnPreGame(SharedGame game, SharedFighter fighter, HeroAbilityUpgradeTemplate upTemplate) {}
        public virtual void OnCollectChips(SharedGame game, SharedFighter fighter, HeroAbilityUpgradeTemplate upTemplate, model.holder.CellResponseHolder response) { }
        public virtual void OnUnitDamage(SharedGame game, SharedFighter fighter, HeroAbilityUpgradeTemplate upTemplate, double damage, int position) { }

		/// <summary>
		/// Обработка эффекта с обнаружением аркхемской способности
		/// </summary>
		public virtual bool OnOverTimeUse(SharedGame game, SharedArenaUnit owner, SharedAbilityEffect effect){return false;}

		/// <summary>
		/// Когда произойдет атака - срабатывает в тот момент когда наносится урон цели
		/// </summary>
		/// <param name="damage">Урон</param>
		/// <returns>урон который пропустят на цель</returns>
		public virtual double OnAttackEvent(SharedGame game, SharedArenaUnit myself, SharedArenaUnit target, double damage) {
			return damage;
		}
		public virtual double OnAttackEffectEvent(SharedGame game, SharedArenaUnit myself, SharedArenaUnit target, double damage) {
			return damage;
		}

		public virtual double OnDefendEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit myself, double damage, AttackType type) {
			return damage;
		}




		/// <summary>
		/// Проверяет, можно ли использовать способность
		/// </summary>
		/// <returns><c>true</c>, if use was caned, <c>false</c> otherwise.</returns>
		/// <param name="game">Game.</param>
		/// <param name="initiator">Initiator.</param>
		public virtual bool CanUse(SharedGame game, SharedArenaUnit initiator) { return true; }

		/// <summary>
		/// Can use the specified initiator and effect.
		/// </summary>
		/// <returns><c>true</c>, if use was caned, <c>false</c> otherwise.</returns>
		/// <param name="initiator">Initiator.</param>
		/// <param name="effect">Effect.</param>
		public virtual bool CanUse(SharedArenaUnit initiator, SharedAbilityEffect effect)
        {
            return true;
        }

		/// <summary>
		/// Exception save string to int convert.
		/// </summary>
		/// <returns>The int.</returns>
		/// <param name="value">Value.</param>
		protected int ParseInt(string value)
		{
			try
			{
				return int.Parse(value);
			}
			catch (Exception exc)
			{
				Debug.WriteLine(string.Format("failed ParseInt for {0}, {1}", value, exc.Message));
				throw exc;
			}
		}

		/// <summary>
		/// Парсим значение разделенное запятой и преобразуем в список чисел
		/// </summary>
		/// <returns>The int list.</returns>
		/// <param name="value">Value.</param>
		protected List<int> ParseIntList(string value)
		{
			List<int> result = new List<int>();
			string[] resStrs = value.Split(new char[]{ ',' });

			foreach(string resStr in resStrs)
			{
				result.Add(int.Parse(resStr));
			}

			return result;
		}

		/// <summary>
		/// Парсим значение разделенное запятой и преобразуем в массив strings
		/// </summary>
		/// <returns>The string list.</returns>
		/// <param name="value">Value.</param>
		protected List<string> ParseStrList(string value)
		{
			List<string> result = new List<string>();
			string[] resStrs = value.Split(new char[]{ ',' });

			foreach(string resStr in resStrs)
			{
				result.Add(resStr);
			}

			return result;
		}

		protected List<ChipKind> ParseChipKindList(string value)
		{
			List<ChipKind> result = new List<ChipKind>();
			string[] resStrs = value.Split(new char[]{ ',' });

			foreach(string resStr in resStrs)
			{
				result.Add((ChipKind) Enum.Parse(typeof(ChipKind), resStr));
			}

			return result;
		}

		protected double ParseDoublePercent(string value)
		{
			try
			{
				value = value.Replace("%", "");

				return tools.BeardUtil.ParseInvariantDouble(value, 0d);
			}
			catch (Exception exc)
			{
				Debug.WriteLine(string.Format("failed ParseDoublePercent for {0}, {1}", value, exc.Message));
				throw exc;
			}
		}

		protected model.holder.RateHolder ParseRateHolder(string value)
		{
			string strRate = string.Empty;
			string strCount = string.Empty;
			int walk = 0;

			//начиная справа налево, если слева остались единицы, то мы их учили как число
			foreach(char c in value.ToCharArray().Reverse())
			{
				walk++;
				if (walk > 2)
				{
					strCount += c.ToString ();
				} else {
					strRate += c.ToString ();
				}
			}

			model.holder.RateHolder rh = new model.holder.RateHolder {
				Rate = int.Parse(tools.BeardUtil.Reverse(strRate))
			};

			if (strCount.Length > 0)
			{
				rh.Count = int.Parse(tools.BeardUtil.Reverse(strCount));
			}

			return rh;
		}

		protected double[] ParseDoubleMinMaxPercent(string value)
		{
			value = value.Replace("%", "");

			if (value.Contains("-"))
			{
				string[] strList = value.Split(new char[]{ '-' });

				return new double[]{
					tools.BeardUtil.ParseInvariantDouble(strList[0], 100d) / 100d,
					tools.BeardUtil.ParseInvariantDouble(strList[1], 100d) / 100d
				};
			}

			double blockVal = tools.BeardUtil.ParseInvariantDouble(value, 100d) / 100d;

			return new double[]{ blockVal, blockVal };
		}

		/// <summary>
		/// Создание события от имени умения от атакующего на одну цель
		/// </summary>
		/// <returns>The default use ability event.</returns>
		/// <param name="attacker">Атакующий</param>
		/// <param name="target">Цель</param>
		protected AbilityEvent CreateDefaultUseAbilityEvent(SharedArenaUnit attacker, SharedArenaUnit target) {
			AbilityEvent result = new AbilityEvent { AttackerID = attacker.ID, AbilityID = ID };
			result.AddStatus(new UnitStatus { ID = target.ID, HP = target.HP, MaxHP = target.MaxHP, Status = target.StateType});

			return result;
		}

		protected AbilityEvent CreateDefaultEvent(SharedArenaUnit attacker, int seconds = 0) {
			return new AbilityEvent { AttackerID = attacker.ID, AbilityID = ID, Seconds = seconds };
		}

		/// <summary>
		/// Создание события от имени умения не привязанного к юниту
		/// </summary>
		/// <returns>The non unit ability event.</returns>
		/// <param name="seconds">Seconds.</param>
		protected AbilityEvent CreateNonUnitAbilityEvent(int seconds = 0) {
			return new AbilityEvent { AbilityID = ID, Seconds = seconds };
		}

		protected SharedAbilityEffect CreateDefaultEffect(int seconds, int stack = 0) {
			return new SharedAbilityEffect() {
				abilityLogic = this,
				ID = ID,
				Seconds = seconds,
				StackCount = stack,
				Skill = this
			};
		}
	}
}
