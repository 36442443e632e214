/*
 * Applies a fright effect to an ability event's first target, timed by the event's seconds, not
 * the target's.
 */
using taltalia;
using taltalia.abilities;
using taltalia.abilities.events;
using UnityEngine;

/// <summary>
/// Волчий страх
/// </summary>
public class WolfFrightAbility : UnitAbility
{
    public WolfFrightAbility()
        : base()
    {
    }

    protected override void OnExecution(AbilityEvent a)
    {
        var t = a.Targets[0];
        var targ = (DynamicUnit) Game.instance.findUnitBuyInstanceId(t.ID);
        // Skips missing units, units already carrying this ability's effect, bosses, heroes and
        // the unit with id 5032.
        if (targ != null && !targ.HasEffect(a.AbilityID) && !(targ is Boss) && !(targ is Hero) && targ.id != 5032)
            targ.AddEffect(new WolfFrightBufEffect(a.Seconds, targ, abilityPrefab));
    }
}
