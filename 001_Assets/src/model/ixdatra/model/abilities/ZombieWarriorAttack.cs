/*
 * On an attack, replaces the incoming damage with a share of the target's current health and
 * records a use-ability event. The chance roll uses the initiator's skill rate.
 */
using System.Collections.Generic;
using taltalia.interfaces;
using taltalia.abilities;
using taltalia.model;
using taltalia.network.data;
using taltalia.abilities.logic;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class ZombieWarriorAttack : AbilityLogic
	{
		private double healthReduce;

		public ZombieWarriorAttack(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> entry in parameters)
			{
				switch (entry.Key)
				{
					case "HealthReduce":
						this.healthReduce = this.ParseDoublePercent(entry.Value);
					break;
				}
			}
		}

		public override double OnAttackEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit target, double damage)
		{
			// The passed-in damage is discarded. With target HP 400 and healthReduce 0.25 the hit
			// deals 100, and the hit gets smaller as the target's HP falls.
			damage = target.HP * this.healthReduce;
			game.AddAbilityEvent (this.CreateDefaultUseAbilityEvent (attacker, target));
			return damage;
		}

		public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
		{
			return BeardUtil.GetRandomNumber(1, 100) <= initiator.GetSuccessSkillRate(this.Chance);
		}
	}
}
