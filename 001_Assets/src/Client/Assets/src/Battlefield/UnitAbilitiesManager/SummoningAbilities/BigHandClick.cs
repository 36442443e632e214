/*
 * Boss click attack with no server ability id. When the active boss detects a unit and no click is
 * playing, it plays ClickAttack. The animation's custom event knocks the detected enemy 5 units
 * along the race's direction and deals damage read from the skill value. The end event allows the
 * next click.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;

public class BigHandClickAbility : BossAbility
{
	bool isAnimationPlay = false;

	// the boss's click has no ability id of the server
	public override int GetAbilityID()
	{
		return 0;
	}

	protected override void OnInitialize()
	{
		base.OnInitialize();

		unit.SetCustomState("ClickAttack", OnClickAttack);
		unit.onDetectUnit += OnDetectUnit;
		isCanBeSynchronized = false;
	}

	private void OnDetectUnit(BaseUnit unt)
	{
		if (isActive && unt && !isAnimationPlay)
		{
			isAnimationPlay = true;
			unit.PlayCustomState("ClickAttack");
		}
	}

	private void OnClickAttack(AnimatorEventType type)
	{
		if (type == AnimatorEventType.custom)
		{
			StartCoroutine(throwBack(unit.detectedEnemy));
			unit.detectedEnemy.TakeDamage((int)ability.GetValue(string.Empty));
		}
		if (type == AnimatorEventType.end)
		{
			isAnimationPlay = false;
		}
	}

	private IEnumerator throwBack(BaseUnit currentEnemy)
	{
		Transform enemy = currentEnemy.transform;
		Vector3 destination = enemy.position + Vector3.right * 5f * (int)unit.currentRace.direction;

		float distance = float.MaxValue;
		float factor = 0;

		do
		{
			if (!enemy) yield break;
			enemy.position = Vector3.Lerp(enemy.position, destination, factor);
			distance = Mathf.Abs(enemy.position.x - destination.x);

			// The factor grows by 2 times dt over the remaining distance, capped at 1 per frame,
			// so the Lerp step grows as the enemy nears; for example, distance 4 at dt 0.02 adds
			// 0.01. The loop ends within 0.1 of the destination or when the enemy is gone.
			factor += Mathf.Clamp01(2f * Time.deltaTime / distance);
			yield return null;
		}
		while (distance > 0.1f);

		yield break;
	}
}
