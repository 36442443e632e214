/*
 * Pet that, every frame for its whole life, gives its race's units within UnitAttackDistance on x
 * a PigLuckEffect lasting SpecialDuration with SpecialChance.
 */
using UnityEngine;
using System.Collections;

public class Pig : Pet {
	[SerializeField]
	private GameObject luckEffectPrefab;

	private float luckChance;

	protected override void AfterSettings () {
		base.AfterSettings ();

		luckChance = (currentProfile as PetProfile)._data.activeChance;
		StartCoroutine (PigLuckUpdate ());
	}

	IEnumerator PigLuckUpdate(){
		while(true){
			if (currentRace.created_units.Count > 0) {
				for(int i = 0; i < currentRace.created_units.Count; i++) {
					float currentUnitDistance = Mathf.Abs(currentRace.created_units[i].transform.position.x - transform.position.x); // узнаем расстоние от питомца до седоков
					// The HasEffect check keeps a unit from getting a new effect every frame while
					// it stays in range.
					if(currentUnitDistance < UnitAttackDistance && !currentRace.created_units[i].HasEffect(ConcreteBufType.PigLuckBuf)){
						currentRace.created_units[i].AddEffect(new PigLuckEffect(SpecialDuration,currentRace.created_units[i],luckEffectPrefab,(float)SpecialChance));
					}
				}
			}
			yield return null;
		}
	}
}
