/*
 * Execution only plays the unit's "Special" animation state.
 */
using UnityEngine;
using taltalia.model;
using taltalia.abilities.events;

public class DeadshotAbility : UnitAbility
{
    protected override void OnExecution(AbilityEvent aEvent)
    {
        unit.PlayCustomState("Special");
    }
}
