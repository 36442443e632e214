/*
 * Shrinks the unit by dividing its scale by narrowMul on Use and multiplies it back on
 * termination; with narrowMul 2, a scale of 1 becomes 0.5 and then 1 again. narrowMul must be
 * non-zero, and BufUpdate logs every update.
 */
using UnityEngine;

public class NarrowEffect : BaseUnitBufEffect {

    int narrowMul;

    public NarrowEffect(int narrowMul, float duration, DynamicUnit unit, GameObject prefab) : base(duration, unit, prefab) {
        this.narrowMul = narrowMul;
    }

    public override ConcreteBufType type{
        get {return ConcreteBufType.Narrow;}
    }

    public override int abilityId {
        get {
            return (int)AbilityID.narrow;
        }
    }

    public override void Use() {
        base.Use();
        unit.transform.localScale = unit.transform.localScale / narrowMul;
    }

    public override void BufUpdate() {
        base.BufUpdate();
        Debug.Log("Narrow effect is active!");
    }

    public override void OnTerminate() {
        unit.transform.localScale = unit.transform.localScale * narrowMul;
    }
}
