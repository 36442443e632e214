/*
 * Reduces the damage a unit takes from attackers whose template is in the target list by the
 * configured share. Damage from other attackers is returned untouched.
 */
using System;
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.model;
using taltalia.enums;
using taltalia.abilities.logic;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class ZombieDexterity : AbilityLogic
	{
		private double reductionMul;
		private List<int> targets;

		public ZombieDexterity(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> entry in parameters)
			{
				switch (entry.Key)
				{
					case "DamageReductionMul":
						this.reductionMul = this.ParseDoublePercent(entry.Value);
					break;

					case "TargetIDs":
						this.targets = this.ParseIntList(entry.Value);
					break;
				}
			}
		}

		public override double OnDefendEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit unit, double damage, AttackType type)
		{
			if (this.targets.Contains(attacker.TemplateID))
			{
			    // Example: damage 50 and reductionMul 0.3 take 15 off, leaving 35. A reductionMul
			    // above 1 would give a negative result, so the result is clamped to 0.
			    double reduction = damage * this.reductionMul;
			    damage -= reduction;
			    
			    if (damage < 0)
			        damage = 0;
			}

			return damage;
		}

		public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
		{
			// A Chance of exactly 100 skips the random roll.
			if (this.Chance == 100)
				return true;

			return BeardUtil.GetRandomNumber(1, 100) <= initiator.GetSuccessSkillRate(this.Chance);
		}
	}
}
