/*
 * On each attack preview, rolls against the ability's Chance. On success, it requests the ability
 * against every opposing unit that is neither boss nor hero. Execution re-enables attacking, plays
 * "Special", applies each target's HP, and attaches a hit effect to every enemy it finds.
 */
using System.Collections.Generic;

using UnityEngine;

using taltalia.abilities;
using taltalia.model;
using taltalia.abilities.events;

public class SharpShootAbility : UnitAbility
{
	private List<SharedUnitTarget> _targets = new List<SharedUnitTarget>();

	protected override void OnExecution (AbilityEvent aEvent)
	{
		unit.enableAttack ();
		
		unit.PlayCustomState ("Special");
		
		showHits(aEvent);
	}

	protected override void OnInitialize ()
	{
		base.OnInitialize ();

		unit.OnAttackPreview += OnAttackPreview;
	}

	private DynamicUnitCommand OnAttackPreview (int targetInstanceID)
	{
		// Random.Range(0, 100) yields 0 to 99 and the test is <=, so a Chance of 30 passes for 31
		// values, and even a Chance of 0 passes on a roll of 0.
		if(Random.Range(0, 100) <= ability.Chance) {
			_targets.Clear();
			detectAffectedUnits(_targets);
			// With no eligible enemies, null is returned and nothing is requested.
			if(_targets.Count > 0) {
				return new DynamicUnitCommandRequestAbility(GetAbilityID(), _targets);
			}
		}
		
		return null;
	}

	private void detectAffectedUnits(List<SharedUnitTarget> targets)
	{
		var units = unit.currentRace.against_race.created_units;
		for (int i = 0; i < units.Count; ++i) {
			var enemy = units[i];
			if(!enemy.currentProfile.IsBoss && !enemy.currentProfile.IsHero){
                targets.Add(UnitAbility.makeAbilityTarget(unit, enemy));
			}
		}
	}

	private void showHits(AbilityEvent aEvent)
	{
		for (int i = 0; i < aEvent.Targets.Count; i++) {
			var target = aEvent.Targets[i];
			var enemy = setUnitHealthChecked(target.ID, (float)target.HP);
			if(enemy != null) {
				showHit(enemy, target);
			}
		}
	}
	
	private void showHit(BaseUnit enemy, UnitStatus target)
	{
		var hit = Instantiate(abilityPrefab);
		hit.transform.SetParent(enemy.transform);
        hit.transform.localPosition = Vector3.up;
        // The hit effect is parented to the enemy and removed after its particle system's
        // duration.
        Destroy (hit, hit.GetComponent<ParticleSystem>().duration);
	}
}
