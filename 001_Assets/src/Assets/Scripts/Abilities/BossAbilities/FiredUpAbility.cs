/*
 * Entrance sequence for a unit that starts stunned, shifted two units along its race's direction,
 * with a FireUpBufEffect, playing "FiredUpApear". A small state machine run from Update watches
 * health. In STATE_FIRE_UP it moves to STATE_FIRE_UP_FINISH once health is full or has dropped
 * since the last frame, which plays "FiredUpEnd". That animation's callback moves to STATE_NORMAL,
 * which puts the unit into attack if it has detected an enemy and into run otherwise.
 */
using taltalia.abilities.events;
using UnityEngine;

public class FiredUpAbility : UnitAbility {

    const int STATE_FIRE_UP = 0, STATE_FIRE_UP_FINISH = 1, STATE_NORMAL = 2;

    float _prevHealthFactor;
    int _state;

    protected override void OnInitialize() {
        base.OnInitialize();
        unit.setState(UnitState.stun);
        unit.transform.position += Vector3.right * ((int)unit.currentRace.direction * 2);
        unit.AddEffect(new FireUpBufEffect(1000, unit));
        // 0 is STATE_FIRE_UP, which records the starting health so the first Update compares
        // against it.
        activateState(0);
    }

    void Update() {

        switch (_state) {
            case STATE_FIRE_UP:
                var healthFactor = unit.healthFactor;
                // For example, healthFactor 0.6 followed by 0.5 on the next frame ends the phase
                // at once, while a rise from 0.6 to 0.7 keeps it going until it reaches 1.
                if (healthFactor == 1 || _prevHealthFactor > healthFactor) {
                    activateState(STATE_FIRE_UP_FINISH);
                }
                _prevHealthFactor = healthFactor;
                break;
            case STATE_FIRE_UP_FINISH:
                break;
            case STATE_NORMAL:
                break;
            default:
                break;
        }
    }

    void activateState(int state) {

        switch (state) {
            case STATE_FIRE_UP:
                _prevHealthFactor = unit.healthFactor;
                unit.PlayCustomState("FiredUpApear");
                break;
            case STATE_FIRE_UP_FINISH:
                unit.SetCustomState("FiredUpEnd", OnFiredUpEnd);
                unit.PlayCustomState("FiredUpEnd");
                break;
            case STATE_NORMAL:
                if (unit.detectedEnemy) {
                    unit.setState(UnitState.attack);
                } else {
                    unit.setState(UnitState.run);
                }
                break;
            default:
                break;
        }
        // _state is set after the switch, so Update sees the new state from the next frame on.
        _state = state;
    }

    void OnFiredUpEnd(AnimatorEventType type) {
        activateState(STATE_NORMAL);
    }

    protected override void OnExecution(AbilityEvent aEvent) {
    }
}
