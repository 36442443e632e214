/*
 * Sleep effect reported as ConcreteBufType.Sleeped with the hypnoSleep ability ID. Use stops the
 * unit after the base Use runs, and termination returns the unit to normal through resetUnit.
 */
using taltalia.enums;
using UnityEngine;

public class HypnoSleepEffect : BaseUnitBufEffect {

    public HypnoSleepEffect(float duration, DynamicUnit unit, GameObject prefab) : base(duration, unit, prefab) {

    }

    public override ConcreteBufType type {
        get {
            return ConcreteBufType.Sleeped;
        }
    }

    public override int abilityId {
        get {
            return (int)AbilityID.hypnoSleep;
        }
    }

    public override void Use() {
        base.Use();
        unit.stopUnit();
    }

    public override void OnTerminate() {
        unit.resetUnit();
    }
}
