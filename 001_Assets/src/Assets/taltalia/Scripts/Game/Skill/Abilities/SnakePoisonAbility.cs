/*
 * Applies a poison effect to an ability event's first target, lasting as long as that target's own
 * effect seconds.
 */
using taltalia;
using UnityEngine;
using taltalia.network;
using taltalia.abilities.events;
using taltalia.abilities;

/// <summary>
/// Змеиный яд.
/// </summary>
public class SnakePoisonAbility : UnitAbility
{
    public SnakePoisonAbility() : base()
    {
    }

    //ставит ефект яда
    protected override void OnExecution(AbilityEvent a)
    {
        var t = a.Targets[0];
        var targ = (DynamicUnit) Game.instance.findUnitBuyInstanceId(t.ID);
        // Skips a missing unit, and one already carrying this ability's effect, so the poison is
        // not added twice.
        if (targ != null && !targ.HasEffect(a.AbilityID))
            targ.AddEffect(new PoisonBufEffect(t.Effect.Seconds, targ, abilityPrefab));
    }
}
