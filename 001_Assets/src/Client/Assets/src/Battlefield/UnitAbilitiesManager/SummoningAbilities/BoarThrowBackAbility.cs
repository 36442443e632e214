/*
 * On execution, pushes the first reported target 2 units along the unit's race direction, plays an
 * effect, and sets the target's health to the reported HP once the push ends. Bosses, heroes and
 * targets whose battlefield x lies outside -7 to 7 are not pushed, and their HP is not applied
 * here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;

public class BoarThrowBackAbility : UnitAbility
{
	protected override void OnExecution(AbilityEvent a)
	{
		const float UNHANDLE_ZONE = 7f;

		UnitStatus target = a.Targets[0];
		DynamicUnit targetUnit = (DynamicUnit)Game.instance.findUnitBuyInstanceId(target.ID);
		
		if (targetUnit != null)
		{
			float position = Game.instance.battleField.GetPositionIntoBattlefield(targetUnit.transform.position).x;
			// Example: x 6.9 is inside and is pushed; x 7 or -7 is outside, since both bounds are
			// strict.
			bool isInTheMiddle = (position > -UNHANDLE_ZONE) && (position < UNHANDLE_ZONE);

			if (!(targetUnit is Boss) && !(targetUnit is Hero) && isInTheMiddle)
			{
				StartCoroutine(throwBack(targetUnit, (float)target.HP));
				showAbilityEffect();
			}
		}
	}

	private void showAbilityEffect()
	{
		GameObject effect = Instantiate(abilityPrefab);
		effect.transform.position = unit.transform.position;

		Vector3 scale = effect.transform.localScale;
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

	private IEnumerator throwBack(DynamicUnit currentEnemy, float hp)
	{
		Transform enemy = currentEnemy.transform;
		Vector3 destination = enemy.position + Vector3.right * 2f * (int)unit.currentRace.direction;

		float distance = float.MaxValue;
		float factor = 0;

		do
		{
			// Stops if the target is destroyed mid-push, which leaves its health unset.
			if (!enemy) yield break;
			enemy.position = Vector3.Lerp(enemy.position, destination, factor);
			distance = Mathf.Abs(enemy.position.x - destination.x);

			// The factor grows by 2 times dt over the remaining distance, capped at 1 per frame;
			// the loop ends within 0.1 of the destination.
			factor += Mathf.Clamp01(2f * Time.deltaTime / distance);
			yield return null;
		}
		while (distance > 0.1f);

		currentEnemy.setHealthChecked(_packetIndex, hp);
	}
}
