/*
 * Paralysis buff. Use stops the unit and lowers its armor by half its current value, so 10 becomes
 * 5, and does not call the base. Termination resets the unit, and Unuse does nothing.
 */
using UnityEngine;

public class ParalizeBuffEffect : BaseUnitBufEffect {

    public ParalizeBuffEffect(float duration, DynamicUnit unit, GameObject effectPrefab) : base(duration, unit, effectPrefab) {
    }

    public override ConcreteBufType type{
        get {return ConcreteBufType.Paralize;}
    }

    public override void Use() {
        unit.stopUnit();
        unit.ReduceArmor(unit.Armor / 2f);//50% reduce defence
    }

    public override void Unuse() {
    }

    public override void OnTerminate() {
        unit.resetUnit();
    }
}
