/*
 * Chooses a random attack variant for a pet and passes its number to the animator's "AttackType"
 * integer, once after setup and again at the end of each attack. The chosen value is kept in
 * nextColor. On the animation's custom event, a chance roll can make it the current colour and run
 * SpleshBonusOnUnits, which gathers allied units near the pet on the x axis. The same colour is
 * never adopted twice in a row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Hadgehog : Pet {
	public enum HadgehogAttackColor{
		red = 1,
		yellow,
		green,
		rose,
		blue,
		cyan
	}

	public HadgehogAttackColor currentColor {get; private set;}
	private HadgehogAttackColor nextColor;

	[SerializeField]
	private GameObject[] effects;
		
	protected override void AfterSettings () {
		base.AfterSettings ();

		int attackID = getNextRandomAttack ();
		nextColor = (HadgehogAttackColor)attackID;
		_motor.Animator.SetInteger ("AttackType", attackID); // задаем первый вид аттаки

	} 

	protected override	void OnAttack (AnimatorEventType type)
	{
		base.OnAttack (type);
		// Random.Range(0,100) gives 0..99, so with SpecialChance 30 the values 0..30 pass, which
		// is 31 of 100. currentColor starts at 0, which matches no member, so the first roll that
		// passes always changes colour.
		if (type == AnimatorEventType.custom && UnityEngine.Random.Range(0,100) <= SpecialChance && currentColor != nextColor) {
			currentColor = nextColor;
			SpleshBonusOnUnits ();
		}

		if (type == AnimatorEventType.end) {
			int attackID = getNextRandomAttack ();
			nextColor = (HadgehogAttackColor)attackID;
			_motor.Animator.SetInteger ("AttackType", attackID); // задаем следующий вид аттаки
		}
	}
		
	int getNextRandomAttack(){
		// The integer Range excludes its maximum, so with six names this returns 1..6, matching
		// red = 1 through cyan = 6.
		return UnityEngine.Random.Range (1, Enum.GetNames (typeof(HadgehogAttackColor)).Length + 1);
	}

	TempBaseAbility AddConcreteAbility(ref DynamicUnit unit){
		return null;
	}

	void SpleshBonusOnUnits(){
		// Units are matched only by horizontal distance; with SpecialDistance 3, any allied unit
		// within 7 on x is included.
		List<DynamicUnit> units = currentRace.created_units.FindAll (unt => Mathf.Abs(unt.transform.position.x - this.transform.position.x) < SpecialDistance + 4f);
		if (units != null && units.Count > 0) {
			foreach(DynamicUnit pUnit in units){
				TempBaseAbility ability = pUnit.GetComponent<TempBaseAbility> ();
				// An effect is found by comparing its object name with the colour name, for
				// example "red".
				GameObject effect = Array.Find (effects, eff => eff.name.Equals(currentColor.ToString())); 
				DynamicUnit unit = pUnit;
				ability = AddConcreteAbility(ref unit);
			}
		}
	}
}
