/*
 * Abstract base for regular unit abilities: ending does nothing, and the ability ID always comes
 * from the first entry in the unit profile's AbilityIds, which subclasses cannot override.
 */
using taltalia.abilities;
using taltalia.abilities.events;
using Newtonsoft.Json;
using UnityEngine;
using Newtonsoft.Json.Linq;
using taltalia.model;

/// <summary>
/// Класс умения.
/// </summary>
public abstract class UnitAbility : BaseAbility
{
    protected UnitAbility()
        : base()
    {
    }

    protected int abilityId
    {
        get { return ability.Id; }
    }

    protected override void OnEndAbility(AbilityEvent aEvent)
    {
    }

    public sealed override int GetAbilityID()
    {
        Debug.Log(unit.currentProfile);
        return unit.currentProfile.AbilityIds[0];
    }

    /// <summary>
    /// создаем таргет для абилки
    /// </summary>
    /// <param name="unit">юнит, который использует абилку</param>
    /// <param name="target">цель</param>
    /// <returns></returns>
    public static SharedUnitTarget makeAbilityTarget(DynamicUnit unit, BaseUnit target)
    {
        // Uses horizontal distance only and truncates it, e.g. units at x 1.2 and 4.9 give
        // Distance 3.
        float dist = Mathf.Abs(unit.transform.position.x - target.transform.position.x);
        return new SharedUnitTarget() {ID = target.instanceId, Distance = (int) dist};
    }
}
