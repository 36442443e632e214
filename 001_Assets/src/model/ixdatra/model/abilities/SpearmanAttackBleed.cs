/*
 * Puts a non-stacking bleed effect on its target. The first hit creates an effect keyed by this
 * ability's ID, and later hits refresh its timer and replace its tick damage. OnOverTimeUse deals
 * that DotDamage to the effect's owner.
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.abilities.logic;
using taltalia.model;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class SpearmanAttackBleed : AbilityLogic
	{
		private int duration;

		private double damageMul;

		public SpearmanAttackBleed(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				switch (parameter.Key)
				{
				case "Duration":
					duration = ParseInt(parameter.Value);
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
			SharedAbilityEffect sharedAbilityEffect = target.GetEffect(base.ID);
			if (sharedAbilityEffect == null)
			{
				// Built directly instead of with CreateDefaultEffect; it links abilityLogic to
				// this instance and fixes StackCount at 1.
				sharedAbilityEffect = new SharedAbilityEffect
				{
					abilityLogic = this,
					DotDamage = attacker.GetAttackDamage() * damageMul,
					Seconds = duration,
					ID = base.ID,
					StackCount = 1
				};
				target.AddEffect(sharedAbilityEffect);
			}
			else
			{
				// A refresh overwrites instead of adding: attacks of 50 then 30 with damageMul 0.2
				// leave DotDamage at 6, not 16. Seconds is reset to the full duration.
				sharedAbilityEffect.Seconds = duration;
				sharedAbilityEffect.DotDamage = attacker.GetAttackDamage() * damageMul;
			}
			abilityEvent.AddStatus(target, sharedAbilityEffect);
			game.AddAbilityEvent(abilityEvent);
			return damage;
		}

		public override bool OnOverTimeUse(SharedGame game, SharedArenaUnit owner, SharedAbilityEffect effect)
		{
			// Zero or negative DotDamage deals nothing and returns false.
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
