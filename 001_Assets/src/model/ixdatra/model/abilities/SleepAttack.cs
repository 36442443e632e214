/*
 * Puts the attacked unit to sleep for a configured duration and passes the attack's damage through
 * unchanged. The effect carries its own end callback, which wakes the unit, and the event records
 * the target together with that effect.
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class SleepAttack : AbilityLogic
	{
		private int duration;

		public SleepAttack(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				switch (parameter.Key)
				{
				case "Duration":
					duration = ParseInt(parameter.Value);
					break;
				}
			}
		}

		public override double OnAttackEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit target, double damage)
		{
			AbilityEvent abilityEvent = CreateDefaultEvent(attacker, duration);
			SharedAbilityEffect sharedAbilityEffect = CreateDefaultEffect(duration);
			// The callback sets the state to NORMAL whatever state the unit holds when the effect
			// ends.
			sharedAbilityEffect.SetOnEnd(delegate(SharedArenaUnit u)
			{
				u.StateType = UnitStateType.NORMAL;
			});
			target.StateType = UnitStateType.SLEPT;
			target.AddEffect(sharedAbilityEffect);
			abilityEvent.AddStatus(target, sharedAbilityEffect);
			game.AddAbilityEvent(abilityEvent);
			return damage;
		}
	}
}
