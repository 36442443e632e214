/*
 * Execution sets the HeavyHit animator flag. The Special state forwards every animator event to
 * notifyAttack and clears the flag at its end event, so the heavy hit lasts one animation.
 */
using UnityEngine;

using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;

public class BerserkAbility : UnitAbility
{
	protected override void OnInitialize()
	{
		base.OnInitialize();
		unit.SetCustomState("Special", OnSpecialAttack);
	}

	private void OnSpecialAttack(AnimatorEventType type)
	{
		unit.notifyAttack(type);
		if (type == AnimatorEventType.end)
		{
			unit.setAnimatorFlag(UnitEffectType.HeavyHit.ToString(), false);
		}
	}

	protected override void OnExecution(AbilityEvent a)
	{
		unit.setAnimatorFlag(UnitEffectType.HeavyHit.ToString(), true);
	}
}
