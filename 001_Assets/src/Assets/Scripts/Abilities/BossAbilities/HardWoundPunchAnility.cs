/*
 * Caches an attack-speed multiplier at initialization, then on execution gives the first target's
 * unit a speed-up and an open-wound effect, both lasting the target's reported effect duration.
 */
using UnityEngine;
using taltalia.abilities.events;
using taltalia.abilities;

public class HardWoundPunchAnility : UnitAbility {

    float _speedMul;

    protected override void OnInitialize() {
        base.OnInitialize();
        _speedMul = getCorrectedSpeedMul();
    }

    protected override void OnExecution(AbilityEvent a) {
        Debug.LogFormat("<b>executeAbility: {0}</b>", unit.instanceId);
        UnitStatus target = a.Targets[0];
        DynamicUnit enemy = (DynamicUnit)Game.instance.findUnitBuyInstanceId(target.ID);
        // Both effects are added together, and only when the unit holds no effect under this
        // ability's ID.
        if (enemy != null && !enemy.HasEffect(a.AbilityID)) {
            Debug.LogFormat("<b>effectsAdded: {0}</b>", unit.instanceId);
            enemy.AddEffect(new AttackSpeedupEffect(target.Effect.Seconds, enemy, _speedMul));
            enemy.AddEffect(new OpenWoundBufEffect(target.Effect.Seconds, enemy, abilityPrefab));
        }
    }
}
