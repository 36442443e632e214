/*
 * Ability that pairs a unit with a GhostDagger visual. Detecting any unit starts the dagger
 * effect. Executing the ability plays the dagger on the event's first target and gives that target
 * an AttackSpeedupEffect. The death of that same target in the enemy race stops the dagger.
 */
using taltalia.abilities;
using UnityEngine;

public class GhostDaggerAbility : UnitAbility {

    public GhostDagger Dagger;

    private float _speedMul;

    private UnitStatus target;

    protected override void OnInitialize() {
        base.OnInitialize();

        _speedMul = getCorrectedSpeedMul();

        unit.currentRace.against_race.OnUnitDelete += OnEnemyDeath;
        unit.onDetectUnit += OnEnemyDetect;
    }

    private void OnEnemyDeath(int instanceID, int templateID, object additionalData) {
        if (target != null && target.ID == instanceID) {
            Dagger.stopEffect();
        }
    }

    private void OnEnemyDetect(BaseUnit detected) {
        Dagger.startEffect();
    }

    protected override void OnExecution(taltalia.abilities.events.AbilityEvent aEvent) {
        target = aEvent.Targets[0];
        Dagger.doEffect(target);
        applyEffectToUnit(target);
    }

    /// <summary>
    /// The speed-up is added only when the ID resolves to a DynamicUnit that has no AttackSpeedup
    /// effect yet, so repeated casts do not stack. It lasts the target's effect seconds and uses
    /// the multiplier computed at initialization.
    /// </summary>
    private void applyEffectToUnit(UnitStatus target) {

        BaseUnit b = Game.instance.findUnitBuyInstanceId(target.ID);
        if (b != null) {
            DynamicUnit u = b as DynamicUnit;
            if (u != null && !u.HasEffect(ConcreteBufType.AttackSpeedup)) {
                u.AddEffect(new AttackSpeedupEffect(target.Effect.Seconds, u, _speedMul));
            }
        }
    }
}
