/*
 * Boss ability that temporarily wins an enemy unit over to the boss's side. When the boss previews
 * an attack, OnAttackPreview turns the detected unit into a single-target ability command.
 * OnExecution then plays the "EnticeEnemy" animation and remembers that unit. When the animation
 * ends, OnEnticeEnemy moves the unit from the enemy race's created_units to the allied race's and
 * gives it the allied race. OnEndAbility moves it back, and AbilityTimeTracer keeps the ability
 * running for the first target's effect seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using taltalia.abilities.events;
using taltalia.abilities;
using taltalia.model;

public class EnticeAbility : BossAbility {
    Race enemy, alied;
    DynamicUnit currentEnticedUnit;

    protected override void OnInitialize() {
        base.OnInitialize();
        alied = unit.currentRace;
        enemy = alied.against_race;
        unit.OnAttackPreview += OnAttackPreview;
        unit.SetCustomState("EnticeEnemy", OnEnticeEnemy);
    }

    /// <summary>
    /// Returns a command only when the ability is neither cooling nor active, the boss has no
    /// queued commands, no request is pending and the ID resolves to a DynamicUnit. Setting
    /// isRequested stops later previews from requesting again. The local enemy here is the detected
    /// unit, not the race field.
    /// </summary>
    DynamicUnitCommand OnAttackPreview(int detectedUnitInstanceID) {
        if (!isCooled && !isActive) {
            DynamicUnit enemy = Game.instance.findUnitBuyInstanceId(detectedUnitInstanceID) as DynamicUnit;
            if (!unit.hasCommands() && !isRequested && enemy) {
                isRequested = true;
                return CreateAbilityCommand(
                    new List<SharedUnitTarget> {
                        new SharedUnitTarget {
                            ID = enemy.instanceId}});
            }
        }
        return null;
    }

    protected override void OnExecution(AbilityEvent aEvent) {
        base.OnExecution(aEvent);
        unit.PlayCustomState("EnticeEnemy");
        UnitStatus target = aEvent.Targets[0];
        currentEnticedUnit = Game.instance.findUnitBuyInstanceId(target.ID) as DynamicUnit;
        unit.enableAttack();
    }

    void OnEnticeEnemy(AnimatorEventType type) {
        // Only the end event with a remembered unit does the swap; other animation events are
        // ignored.
        if (type == AnimatorEventType.end && currentEnticedUnit) {
            alied.created_units.Add(currentEnticedUnit);
            enemy.created_units.Remove(currentEnticedUnit);
            currentEnticedUnit.currentRace = alied;
        }
    }

    protected override void OnEndAbility(AbilityEvent aEvent) {
        base.OnEndAbility(aEvent);
        Debug.LogError("EndAbility");
        if (currentEnticedUnit) {
            alied.created_units.Remove(currentEnticedUnit);
            enemy.created_units.Add(currentEnticedUnit);
            currentEnticedUnit.currentRace = enemy;
        }
    }

    protected override System.Collections.IEnumerator AbilityTimeTracer(AbilityEvent aEvent) {
        // Reads only the first target, so the event must carry at least one.
        yield return new WaitForSeconds(aEvent.Targets[0].Effect.Seconds);
    }

    public override int GetAbilityID() {
        return 11204;
    }
}
