/*
 * Pet that lifts an enemy into a cheese bubble. A levitation command names the enemy by instance
 * id, and executing it stops that unit and raises it to BALOON_CHESE_ALT. The unit is held while
 * its transformation effect runs for SpecialDuration, then lowered and reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Parot : Pet {
	private const float BALOON_CHESE_ALT = 1.8f;

	private bool _canUse = true;

	protected override void AfterSettings () {
		base.AfterSettings ();
	}

	void addAbility(DynamicUnit currentEnemy){	
		addCommand (new DynamicUnitCommandCheeseLevitation (currentEnemy.instanceId), true);
	}


	public void executeAbility(DynamicUnitCommandCheeseLevitation cmd) {
		_canUse = true;
		// The enemy is looked up again by id when the command runs, so a unit that is gone by then
		// is skipped.
		DynamicUnit catchedUnit = (DynamicUnit) Game.instance.findUnitBuyInstanceId(cmd.enemyInstanceId);
		if(catchedUnit != null){
			detectedEnemy = catchedUnit;
			catchedUnit.stopUnit (); // останавливаем юнита
			StartCoroutine (UnitLevitation (catchedUnit));

			//воспроизводим анимацию кастования
			_motor.PlayCustomState ("attack_In");
		}
	}

	IEnumerator UnitLevitation(DynamicUnit catchedUnit){

		IUnitBufEffect transformationEffect = catchedUnit.GetEffect (ConcreteBufType.Trasformation);
		transformationEffect.duration = SpecialDuration;
		//появление пузыря
		yield return StartCoroutine (RegulateUnitAlt (catchedUnit, BALOON_CHESE_ALT));
		//продолжительность заморозки
		while (transformationEffect.timeLeft > 0) {
			yield return null;
			// Unity's destroyed-object check: if the enemy dies mid-bubble, SpecialEnd is still
			// sent before the routine stops.
			if (!catchedUnit) {
				_motor.Animator.SetTrigger ("SpecialEnd");
				yield break;
			}
		}
		//пузырь лопается
		_motor.Animator.SetTrigger ("SpecialEnd");
		//опускаемся вниз после заморозки если существо есть :)
		yield return StartCoroutine (RegulateUnitAlt (catchedUnit, 0f));
		if (catchedUnit) {
			catchedUnit.resetUnit ();
		}
	}

	IEnumerator RegulateUnitAlt (DynamicUnit unit, float alt){
		float factor = 0f;
		// The null test uses Unity's object comparison, so a destroyed unit ends the lift instead
		// of touching its transform.
		while (unit != null && Mathf.Abs (unit.transform.localPosition.y - alt) > 0.1f) {
			Vector3 pos = unit.transform.localPosition;
			factor += Time.deltaTime;
			pos.y = Mathf.Lerp (pos.y, alt, factor);
			unit.transform.localPosition = pos;
			yield return null;
		}
	}
}
