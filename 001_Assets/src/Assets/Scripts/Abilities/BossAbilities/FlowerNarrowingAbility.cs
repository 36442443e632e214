/*
 * On execution, looks up the first target's unit and applies a narrowing effect with the caster's
 * special animation.
 */
using taltalia.abilities;
using taltalia.abilities.events;
using UnityEngine;

public class FlowerNarrowingAbility : UnitAbility {

    protected override void OnExecution(AbilityEvent a) {

        UnitStatus target = a.Targets[0];
        DynamicUnit enemy = (DynamicUnit)Game.instance.findUnitBuyInstanceId(target.ID);

        // Skips units already holding an effect under this ability's ID, so repeat hits don't
        // stack.
        if (enemy != null && !enemy.HasEffect(a.AbilityID)) {
            unit.PlayCustomState("Special");
            enemy.AddEffect(new NarrowEffect(3, 10f, enemy, abilityPrefab));
        }
    }
}
