/*
 * Buff that makes a unit stop fighting and retreat: Use zeroes its attack power and sends it to
 * base. Once the unit stands on base and is not in passive mode, BufUpdate queues a switch to
 * idleWithoutRun. The float.MaxValue duration keeps the buff in place until it is terminated, and
 * resetUnit then restores the unit.
 */
using taltalia.enums;
using UnityEngine;

public class FeatherRunBufEffect : BaseUnitBufEffect {

    public FeatherRunBufEffect(DynamicUnit unit) : base(float.MaxValue, unit) {

    }

    public override int abilityId {
        get {
            return (int)AbilityID.featherRunEffect;
        }
    }

    public override ConcreteBufType type {
        get {
            return ConcreteBufType.FeatherRun;
        }
    }

    public override void Use() {
        base.Use();
        unit.UnitAttackPower = 0;
        unit.setState(UnitState.gotoBase);
    }

    public override void OnTerminate() {
        unit.resetUnit();
    }

    public override void BufUpdate() {
        base.BufUpdate();
        if (!unit.isPassiveMode && unit.state == UnitState.stayOnBase) {
            unit.addChangeStateCommand(UnitState.idleWithoutRun, false);
        }
    }
}
