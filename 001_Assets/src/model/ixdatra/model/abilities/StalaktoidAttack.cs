/*
 * When its chance roll passes, adds a side effect on top of the normal hit. The side effect is
 * damage to the target worth a share of its MaxHP, a self-heal worth a share of the holder's
 * MaxHP, or both. Each outcome is bundled into one event, and the original damage is returned
 * unchanged.
 */
using System.Collections.Generic;
using taltalia.abilities.events;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class StalaktoidAttack : AbilityLogic
	{
		private double damageMul;

		private double healMul;

		private int rate2nd;

		public StalaktoidAttack(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				switch (parameter.Key)
				{
				case "DamageMul":
					damageMul = ParseDoublePercent(parameter.Value);
					break;
				case "HealMul":
					healMul = ParseDoublePercent(parameter.Value);
					break;
				case "Rate2nd":
					rate2nd = ParseInt(parameter.Value);
					break;
				}
			}
		}

		public override double OnAttackEvent(SharedGame game, SharedArenaUnit myself, SharedArenaUnit target, double damage)
		{
			AbilityEvent abilityEvent = CreateDefaultEvent(myself, 0);
			// A roll from GetRandomNumber(100) no greater than rate2nd picks case 2, damage and
			// heal together. Otherwise case 1 chooses one of the two with a second roll against
			// 50.
			switch (BeardUtil.GetRandomNumber(100) <= rate2nd ? 2 : 1)
			{
			case 1:
			{
				bool hitTarget = BeardUtil.GetRandomNumber(100) <= 50;
				if (hitTarget)
				{
					// Damage scales with the target's MaxHP, not the attacker's attack: damageMul
					// 0.05 on a 2000 MaxHP target deals 100 as a melee hit.
					double amount2 = target.MaxHP * damageMul;
					game.OnUnitAttack(myself, target, amount2, AttackType.MELEE, false);
					abilityEvent.AddStatus(target);
				}
				else
				{
					double amount = myself.MaxHP * healMul;
					game.OnUnitHeal(myself, amount);
					abilityEvent.AddStatus(myself);
				}
				break;
			}
			case 2:
			{
				double amount2 = target.MaxHP * damageMul;
				game.OnUnitAttack(myself, target, amount2, AttackType.MELEE, false);
				abilityEvent.AddStatus(target);
				// The attack goes through OnUnitAttack before the heal, and both units are added
				// to the event's status.
				double amount = myself.MaxHP * healMul;
				game.OnUnitHeal(myself, amount);
				abilityEvent.AddStatus(myself);
				break;
			}
			}
			game.AddAbilityEvent(abilityEvent);
			return damage;
		}

		public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
		{
			return BeardUtil.GetRandomNumber(1, 100) <= initiator.GetSuccessSkillRate(base.Chance);
		}
	}
}
