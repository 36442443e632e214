/*
 * On attack, gives a target outside the ignore list a timed effect whose DamageDiv comes from the
 * configured multiplier, then reports it as an event. A target that already carries this ability's
 * effect gets nothing new. Use is gated by a percentage roll against the initiator's adjusted
 * success rate.
 */
using System;
using System.Collections.Generic;
using taltalia.interfaces;
using taltalia.abilities;
using taltalia.model;
using taltalia.network.data;
using taltalia.abilities.events;
using taltalia.abilities.logic;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class ZombieWorkerAttack : AbilityLogic
	{
		private double damageReductionMul;
		private double healthReductionMul;
		private int duration;
		/// <summary>
		/// Starts empty so Contains works when no IgnoreTarget parameter is given, and that key
		/// replaces the whole list.
		/// </summary>
		private List<int> targetsImmune = new List<int>();

		public ZombieWorkerAttack(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> entry in parameters)
			{
				switch (entry.Key)
				{
					case "DamageReductionMul":
						this.damageReductionMul = this.ParseDoublePercent(entry.Value);
						break;

					case "HealthReductionMul":
						this.healthReductionMul = this.ParseDoublePercent(entry.Value);
						break;

					case "Duration":
						this.duration = this.ParseInt(entry.Value);
						break;

					case "IgnoreTarget":
						this.targetsImmune = this.ParseIntList(entry.Value);
						break;
				}
			}
		}

		public override double OnAttackEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit target, double damage)
		{
			if (!this.targetsImmune.Contains(target.TemplateID))
			{
				// Looking up by this ability's ID means a target already under the effect is
				// skipped: the effect is neither stacked nor refreshed, and no event is raised.
				SharedAbilityEffect effect = target.GetEffect(this.ID);
				if (effect == null)
				{
					AbilityEvent evt = this.CreateDefaultEvent(attacker);
					
					effect = this.CreateDefaultEffect(this.duration);
					effect.DamageDiv = this.damageReductionMul;
					target.AddEffect(effect);
					evt.AddStatus(target, effect);

					game.AddAbilityEvent(evt);
				}
			}

			return damage;
		}

		public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
		{
			// Passes when the roll is at or below the rate. For example, a rate of 30 passes on
			// rolls 1 to 30 and fails on 31 and above.
			return BeardUtil.GetRandomNumber(1, 100) <= initiator.GetSuccessSkillRate(this.Chance);
		}
	}
}
