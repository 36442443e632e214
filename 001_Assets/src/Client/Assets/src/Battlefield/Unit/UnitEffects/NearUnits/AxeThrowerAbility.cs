/*
 * Gives a unit a chance, on each attack preview, to replace its attack with an ability request
 * that hits several enemies. OnAttackPreview rolls against the skill's Chance and gathers enemies
 * in reach. It returns a request command, or null to keep the normal attack. OnExecution later
 * plays the Special state, re-enables attack and applies the HP reported for each target.
 */
using System.Collections.Generic;
using UnityEngine;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;

public class AxeThrowerAbility : UnitAbility
{
	List<SharedUnitTarget> _targets = new List<SharedUnitTarget>();

	protected override void OnInitialize()
	{
		base.OnInitialize();
		unit.OnAttackPreview += OnAttackPreview;
	}

	private DynamicUnitCommand OnAttackPreview(int targetInstanceID)
	{
		// With int arguments Range yields 0 to 99, so a Chance of 25 passes on 26 of 100 rolls.
		if (UnityEngine.Random.Range(0, 100) <= ability.Chance)
		{
			_targets.Clear();
			detectAffectedUnits(_targets);

			if (_targets.Count > 0)
			{
				return new DynamicUnitCommandRequestAbility(GetAbilityID(), _targets);
			}
		}
		return null;
	}

	private void OnDestroy()
	{
		unit.DeleteCustomState(null);
	}

	private void detectAffectedUnits(List<SharedUnitTarget> targets)
	{
		List<DynamicUnit> units = unit.currentRace.against_race.created_units;
		// Reach is the attack distance plus the upgrade's Distance; for example, 2 plus 0.5
		// targets enemies within 2.5 on x.
		float distance = unit.UnitAttackDistance + ((UnitProfile)unit.currentProfile).actualUpgrade.Distance;
		for (int i = 0; i < units.Count; i++)
		{
			DynamicUnit cUnit = units[i];
			if (!cUnit.currentProfile.IsBoss && !cUnit.currentProfile.IsHero)
			{
				float pointDistance = Mathf.Abs(unit.transform.position.x - cUnit.transform.position.x);
				if (pointDistance <= distance)
				{
					// The currently detected enemy is left out of the list, and bosses and heroes
					// are never added.
					if (cUnit != unit.detectedEnemy)
					{
						targets.Add(makeAbilityTarget(unit, cUnit));
					}
				}
			}
		}
	}
	protected override void OnExecution(AbilityEvent a)
	{
		unit.PlayCustomState("Special");

		unit.enableAttack();
		for (int i = 0; i < a.Targets.Count; i++)
		{
			UnitStatus item = a.Targets[i];
			setUnitHealthChecked(item.ID, (float)item.HP);
		}
	}
}
