/*
 * Passive knight bonus that speeds up attacks based on how many same-id units the race has. On
 * every AI tick the count is checked, and the effect is reconfigured only when it changes.
 */
using taltalia.abilities.events;
using taltalia.model;
using customCollection;
using UnityEngine;

public class KnightAbility : UnitAbility
{
    private int _lastUnitCount;
    public KnightAbility() : base()
    {}
    
    protected override void OnInitialize()
    {
        base.OnInitialize();
        if(unit.isPassiveMode)
           return;
        unit.OnUnitAI += OnUnitAI;
    }

    /// <summary>
    /// count is one less than the matching units. The rate is 0.2 per unit, capped at 5, so 3 gives
    /// 0.6 and 7 gives 1.0. _lastUnitCount starts at 0, so a count of 0 never adds the effect.
    /// </summary>
    void OnUnitAI()
    {
        var units = unit.currentRace.created_units.FindAll(u => u.id == unit.id);
        int count = units.Count - 1;
        float newRate = 0f;
        if (count >= 0 && _lastUnitCount != count)
        {
            _lastUnitCount = count;
            newRate = 0.2f*Mathf.Min(count, 5);
            configureEffect(newRate);
        }
    }

    /// <summary>
    /// An existing AttackSpeedup effect is updated in place instead of being added again.
    /// </summary>
    void configureEffect(float rate)
    {
        Debug.Log("UPDATE rate="+rate);
        var effect = unit.GetEffect(ConcreteBufType.AttackSpeedup);
        if (effect != null)
        {
            if (rate != effect.attackSpeedMul)
            {
                effect.attackSpeedMul = rate;
            }
        }
        else unit.AddEffect(new AttackSpeedupEffect(1000, unit, rate));
    }

    protected override void OnExecution(AbilityEvent aEvent)
    {
        return;
    }
}
