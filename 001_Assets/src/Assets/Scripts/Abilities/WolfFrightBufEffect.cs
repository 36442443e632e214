/*
 * A timed fright buff that zeroes the unit's attack power and sends it to base, keeps it idle
 * there, and resets the unit when the buff ends.
 */
using UnityEngine;

public class WolfFrightBufEffect : BaseUnitBufEffect {

    public WolfFrightBufEffect(float duration, DynamicUnit unit, GameObject prefab) : base(duration, unit, prefab) {

    }

    public override ConcreteBufType type {
        get {
            return ConcreteBufType.Fright;
        }
    }

    public override int abilityId {
        get {
            return (int)AbilityID.wolfFright;
        }
    }

    public override void Use() {
        base.Use();
        unit.UnitAttackPower = 0;
        unit.setState(UnitState.gotoBase);
    }

    public override void OnTerminate() {
        unit.resetUnit();
        Object.Destroy(effectObject);
    }

    public override void BufUpdate() {
        base.BufUpdate();
        // This runs on every update, so a non-passive unit that reaches base is switched to idle
        // without running.
        if (!unit.isPassiveMode && unit.state == UnitState.stayOnBase) {
            unit.addChangeStateCommand(UnitState.idleWithoutRun, false);
        }
    }
}
