/*
 * Stacks a damage-over-time effect on its target, keyed by this ability's ID. OnAttackEvent
 * creates or strengthens the effect, and OnOverTimeUse applies the effect's DotDamage to the unit
 * holding it. The hit's own damage passes through unchanged.
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.abilities.logic;
using taltalia.model;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class SnakeAttack : AbilityLogic
	{
		private int duration;

		private int stackMax;

		private double damageMul;

		public SnakeAttack(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				switch (parameter.Key)
				{
				case "Duration":
					duration = ParseInt(parameter.Value);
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
			AbilityEvent abilityEvent = CreateDefaultEvent(attacker, 0);
			// Looking up the effect by base.ID keeps one effect per ability ID on the target, so
			// repeated hits update it instead of adding new ones.
			SharedAbilityEffect sharedAbilityEffect = target.GetEffect(base.ID);
			if (sharedAbilityEffect == null)
			{
				// A new effect starts at one stack, with DotDamage equal to attack damage times
				// damageMul.
				sharedAbilityEffect = CreateDefaultEffect(duration, 1);
				sharedAbilityEffect.DotDamage = attacker.GetAttackDamage() * damageMul;
				target.AddEffect(sharedAbilityEffect);
			}
			else if (sharedAbilityEffect.StackCount < stackMax)
			{
				// Each extra stack adds the current share on top: with damageMul 0.1 and attacks
				// of 50 then 60, DotDamage goes to 5, then 11. At stackMax, further hits leave the
				// effect as it is.
				sharedAbilityEffect.StackCount++;
				sharedAbilityEffect.DotDamage += attacker.GetAttackDamage() * damageMul;
			}
			abilityEvent.AddStatus(target, sharedAbilityEffect);
			game.AddAbilityEvent(abilityEvent);
			return damage;
		}

		public override bool OnOverTimeUse(SharedGame game, SharedArenaUnit owner, SharedAbilityEffect effect)
		{
			// Deals nothing and returns false when DotDamage is zero or less.
			if (effect.DotDamage > 0.0)
			{
				game.OnUnitReduceHP(owner, effect.DotDamage);
				return true;
			}
			return false;
		}

		public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
		{
			return BeardUtil.GetRandomNumber(1, 100) <= initiator.GetSuccessSkillRate(base.Chance);
		}
	}
}
