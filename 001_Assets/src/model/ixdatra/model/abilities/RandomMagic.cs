/*
 * On each hit, picks a random other unit in NORMAL state. That unit becomes MICE if it shares the
 * attacker's owner and CHEESE otherwise, through an effect lasting duration. The attack's selected
 * target plays no part, and damage passes through unchanged.
 */
using System;
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class RandomMagic : AbilityLogic
	{
		private int duration;

		/// <summary>
		/// Template IDs read from IgnoreTarget; units with these TemplateIDs are never picked. It
		/// starts as an empty list, so the Contains check works when the key is absent.
		/// </summary>
		private List<int> lockedTargets = new List<int>();

		public RandomMagic(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				switch (parameter.Key)
				{
				case "Duration":
					duration = ParseInt(parameter.Value);
					break;
				case "IgnoreTarget":
					lockedTargets = ParseIntList(parameter.Value);
					break;
				}
			}
		}

		public override double OnAttackEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit selectedTarget, double damage)
		{
			SharedArenaUnit randomNormalTarget = GetRandomNormalTarget(game, attacker);
			if (randomNormalTarget != null)
			{
				AbilityEvent abilityEvent = CreateDefaultEvent(attacker, 0);
				randomNormalTarget.StateType = ((randomNormalTarget.OwnerID == attacker.OwnerID) ? UnitStateType.MICE : UnitStateType.CHEESE);
				SharedAbilityEffect sharedAbilityEffect = CreateDefaultEffect(duration);
				sharedAbilityEffect.SetOnEnd(delegate(SharedArenaUnit u)
				{
					// Restores NORMAL only if the unit is still MICE or CHEESE, so a different
					// state set in the meantime is left alone.
					if (u.StateType == UnitStateType.MICE || u.StateType == UnitStateType.CHEESE)
					{
						u.StateType = UnitStateType.NORMAL;
					}
				});
				randomNormalTarget.AddEffect(sharedAbilityEffect);
				abilityEvent.AddStatus(randomNormalTarget, sharedAbilityEffect);
				game.AddAbilityEvent(abilityEvent);
			}
			return damage;
		}

		private SharedArenaUnit GetRandomNormalTarget(SharedGame game, SharedArenaUnit attacker)
		{
			List<SharedArenaUnit> allUnits = game.GetAllUnits();
			// Shuffling before Find makes the first match random. Find returns null when no unit
			// qualifies, and then no event is sent.
			BeardUtil.Shuffle(allUnits);
			return allUnits.Find((SharedArenaUnit u) => u.ID != attacker.ID && !lockedTargets.Contains(u.TemplateID) && u.StateType == UnitStateType.NORMAL && u.Type == ArenaUnitType.UNIT);
		}
	}
}
