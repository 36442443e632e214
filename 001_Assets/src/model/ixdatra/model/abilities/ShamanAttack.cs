/*
 * Replaces a single hit with the same damage dealt to up to TargetMax randomly chosen enemy units,
 * all reported in one event.
 */
using System.Collections.Generic;
using taltalia.abilities.events;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class ShamanAttack : AbilityLogic
	{
		private int targetCount;

		public ShamanAttack(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				if (parameter.Key == "TargetMax")
				{
					targetCount = ParseInt(parameter.Value);
				}
			}
		}

		public override double OnAttackEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit unit, double damage)
		{
			AbilityEvent abilityEvent = CreateDefaultEvent(attacker, 0);
			List<SharedArenaUnit> allEnemyUnits = game.GetAllEnemyUnits(attacker.OwnerID, ArenaUnitType.UNIT);
			BeardUtil.Shuffle(allEnemyUnits);
			int count = 0;
			foreach (SharedArenaUnit item in allEnemyUnits)
			{
				game.OnUnitAttack(attacker, item, damage, AttackType.MELEE, false);
				abilityEvent.AddStatus(item);
				// The pre-increment stops the loop after targetCount hits: with TargetMax 3 and
				// five enemies, three are struck. If targetCount is 0 or below, the first enemy is
				// still hit before the check.
				if (++count >= targetCount)
				{
					break;
				}
			}
			game.AddAbilityEvent(abilityEvent);
			// Returning 0 cancels the original hit on the selected unit, which is struck only if
			// the shuffle happened to include it.
			return 0.0;
		}

		public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
		{
			return BeardUtil.GetRandomNumber(1, 100) <= initiator.GetSuccessSkillRate(base.Chance);
		}
	}
}
