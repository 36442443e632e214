/*
 * Applies an attack-speed effect to opposing units within reach. The attack-preview handler, on a
 * passed chance roll, collects every opposing-race unit whose x distance is within attack distance
 * plus the upgrade's Distance, and returns a request for them. On execution each target found by
 * instance id that has no attack speedup yet gets an AttackSpeedupEffect with the multiplier
 * computed at initialization.
 */
using System.Collections.Generic;

using UnityEngine;
using taltalia.abilities.events;
using taltalia.model;
using taltalia.abilities;

public class ChilblainAbility : UnitAbility
{
    float _speedMul;
    List<SharedUnitTarget> _targets = new List<SharedUnitTarget>();

    protected override void OnInitialize()
    {
        base.OnInitialize();
        // Computed once and shared by every effect this ability applies.
        _speedMul = getCorrectedSpeedMul();

        unit.OnAttackPreview += OnAttackPreview;
    }

    DynamicUnitCommand OnAttackPreview(int targetInstanceID)
    {
        if (UnityEngine.Random.Range(0, 100) <= ability.Chance)
        {
            _targets.Clear();
            detectAffectedUnits(_targets);
            if (_targets.Count > 0)
                return new DynamicUnitCommandRequestAbility(GetAbilityID(), _targets);
        }
        return null;
    }

    void detectAffectedUnits(List<SharedUnitTarget> targets)
    {
        var units = unit.currentRace.against_race.created_units;
        // Example: attack distance 3 and upgrade Distance 1 give a reach of 4, so an enemy at x 10
        // is included while this unit stands between x 6 and 14.
        float distance = unit.UnitAttackDistance + ((UnitProfile)unit.currentProfile).actualUpgrade.Distance;

        for (int i = 0; i < units.Count; ++i)
        {
            DynamicUnit u = units[i];
            float dist = Mathf.Abs(unit.transform.position.x - u.transform.position.x);
            
            if (dist <= distance)
            {
                targets.Add(UnitAbility.makeAbilityTarget(unit, u));
            }
        }
    }
    
	protected override void OnExecution(AbilityEvent a)
	{
		unit.PlayCustomState("Special");
        unit.enableAttack();

        for (int i = 0; i < a.Targets.Count; ++i)
        {
            UnitStatus target = a.Targets[i];

            BaseUnit u = Game.instance.findUnitBuyInstanceId(target.ID);
            // This local shadows the unit field, so inside the loop unit means the target.
            DynamicUnit unit = u as DynamicUnit;

            // Units that already have the effect are skipped, so repeated casts do not stack. The
            // effect gets a fixed duration of 10000.
            if (unit != null && !unit.HasEffect(ConcreteBufType.AttackSpeedup))
            {
                unit.AddEffect(new AttackSpeedupEffect(10000.0f, unit, _speedMul));
            }
        }
	}
}
