/*
 * Unit ability that replaces the unit's enemy detection with currentRace.GetFrontalWickEnemy at
 * the unit's position; execution itself does nothing.
 */
using UnityEngine;
using taltalia;
using taltalia.network;
using taltalia.abilities.events;
using taltalia.abilities;

/// <summary>
/// Слабый удар - на первом в ряду юните.
/// </summary>
public class WeakHitAbility : UnitAbility
{
    public WeakHitAbility()
        : base()
    {
    }

    protected override void OnExecution(AbilityEvent aEvent)
    {
    }

    protected override void OnInitialize()
    {
        unit.OverrideDetection = OverrideDetection;
    }

    private BaseUnit OverrideDetection()
    {
        return unit.currentRace.GetFrontalWickEnemy(unit.transform.position);
    }
}
