/*
 * Unit ability that looks up its first target by instance ID on execution and adds a stun effect
 * lasting the event's seconds, unless the target already has an effect with this ability ID. The
 * event needs at least one target, since Targets[0] is read without a check.
 */
using taltalia;
using taltalia.abilities;
using taltalia.abilities.events;
using UnityEngine;

/// <summary>
/// Оглушение
/// </summary>
public class StunAbility : UnitAbility
{
    public StunAbility()
        : base()
    {
    }

    protected override void OnExecution(AbilityEvent a)
    {
        Debug.LogFormat("<b>executeAbility: {0}</b>", unit.instanceId);
        var t = a.Targets[0];
        var targ = (DynamicUnit) Game.instance.findUnitBuyInstanceId(t.ID);
        if (targ != null && !targ.HasEffect(a.AbilityID))
        {
            Debug.LogFormat("<b>effectsAdded: {0}</b>", unit.instanceId);
            targ.AddEffect(new StunBufEffect(a.Seconds, targ, abilityPrefab));
        }
    }
}
