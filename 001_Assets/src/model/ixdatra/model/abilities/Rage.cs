/*
 * Builds damage stacks while its holder keeps hitting the same target within a time window. The
 * stack record, RageAbilityData, is stored on the attacker in rageData. Each hit compares it with
 * the new target ID and with the wall-clock time from DateTime.Now.
 */
using System;
using System.Collections.Generic;
using taltalia.abilities.events;
using taltalia.abilities.logic;
using taltalia.model;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class Rage : AbilityLogic
	{
		private int delayMin;

		private int stackMax;

		private double damageMul;

		public Rage(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				switch (parameter.Key)
				{
				case "DelayMin":
					delayMin = ParseInt(parameter.Value);
					break;
				case "StackMax":
					stackMax = ParseInt(parameter.Value);
					break;
				case "DamageMul":
					damageMul = ParseDoublePercent(parameter.Value);
					break;
				}
			}
		}

		public override double OnAttackEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit target, double damage)
		{
			// A fresh record starts at zero stacks. A first hit, a change of target, or a gap
			// longer than delayMin seconds therefore gives no bonus on that hit.
			if (attacker.rageData == null)
			{
				attacker.rageData = CreateRageData(target);
			}
			else if (attacker.rageData.targetID != target.ID)
			{
				attacker.rageData = CreateRageData(target);
			}
			else if (DateTime.Now - attacker.rageData.timeLastAttack > TimeSpan.FromSeconds(delayMin))
			{
				attacker.rageData = CreateRageData(target);
			}
			else
			{
				// Only a repeat hit on the same target in time refreshes the timestamp and adds a
				// stack, capped at stackMax.
				attacker.rageData.timeLastAttack = DateTime.Now;
				attacker.rageData.stackCount++;
				if (attacker.rageData.stackCount > stackMax)
				{
					attacker.rageData.stackCount = stackMax;
				}
			}
			if (attacker.rageData.stackCount > 0)
			{
				// The bonus grows linearly: with damageMul 0.1 and 3 stacks the multiplier is 1.3,
				// so 50 damage becomes 65. The event is sent only when stacks exist.
				damage *= 1.0 + damageMul * attacker.rageData.stackCount;
				game.AddAbilityEvent(CreateDefaultUseAbilityEvent(attacker, target));
			}
			return damage;
		}

		private RageAbilityData CreateRageData(SharedArenaUnit target)
		{
			return new RageAbilityData
			{
				stackCount = 0,
				targetID = target.ID,
				timeLastAttack = DateTime.Now
			};
		}

		public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
		{
			// A Chance of exactly 100 skips the roll.
			if (base.Chance == 100)
			{
				return true;
			}
			return BeardUtil.GetRandomNumber(1, 100) <= initiator.GetSuccessSkillRate(base.Chance);
		}
	}
}
