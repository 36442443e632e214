/*
 * Ability that, on execution, plays the "Special" animation and at its end moves the unit along x
 * by the configured Distance. The move goes forward or backward depending on the event's SubParam,
 * and UnitPositionHelper clamps the new position.
 */
using taltalia.abilities;
using taltalia.model;
using UnityEngine;

public class HealingTeleportationAbility : UnitAbility {

    private const string ANIM_START_TELEPORTATION = "Special";

    float _distance;
    float _direction;

    protected override void OnInitialize() {
        base.OnInitialize();
        unit.SetCustomState(ANIM_START_TELEPORTATION, OnStartTeleportationAnimation);
        _distance = ability.GetValue("Distance");
    }

    protected override void OnExecution(taltalia.abilities.events.AbilityEvent a) {
        // A non-zero SubParam keeps the unit's facing direction and zero reverses it; with
        // direction -1 and SubParam 0, _direction is 1.
        _direction = (a.SubParam!=0 ? 1 : -1) * (int)unit.getDirection();
        unit.PlayCustomState(ANIM_START_TELEPORTATION);
    }

    public void OnStartTeleportationAnimation(AnimatorEventType type) {
        if (type == AnimatorEventType.end) {
            teleportUnit();
        }
    }

    void teleportUnit() {
        var pos = unit.transform.position;
        pos.x = UnitPositionHelper.clampUnitPosition(pos.x + _direction * _distance, unit);
        unit.transform.position = pos;
    }
}
