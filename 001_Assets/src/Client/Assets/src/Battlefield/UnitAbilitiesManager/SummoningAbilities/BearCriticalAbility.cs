/*
 * On execution, spawns a one-shot effect at the unit. It also gives the unit an attack speed
 * effect for the seconds reported by the first target's effect, using the corrected multiplier
 * read at initialization.
 */
using UnityEngine;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;

public class BearCriticalAbility : UnitAbility
{
	float _speedMul;

	protected override void OnInitialize()
	{
		base.OnInitialize();
		_speedMul = getCorrectedSpeedMul();
	}

	protected override void OnExecution(AbilityEvent a)
	{
		showAbilityEffect();
		SharedAbilityEffect buffEffect = a.Targets[0].Effect;
		unit.AddEffect(new AttackSpeedupEffect(buffEffect.Seconds, unit, _speedMul));
	}

	private void showAbilityEffect()
	{
		GameObject effect = Instantiate(abilityPrefab);
		effect.transform.position = unit.transform.position;

		Vector3 scale = effect.transform.localScale;
		// Multiplies scale x by the negated direction value to mirror the effect; a direction
		// value of 1 turns a scale of 1 into -1.
		scale.x = effect.transform.localScale.x * -(int)unit.currentRace.direction;
		effect.transform.localScale = scale;

		Animator animator = effect.GetComponentInChildren<Animator>();
		if (animator)
		{
			EffectController cnt = animator.GetBehaviour<EffectController>();
			cnt.OnEnd = (AnimatorEventType tp) =>
			{
				if (tp == AnimatorEventType.end)
				{
					Destroy(effect);
				}
			};
		}
	}
}
