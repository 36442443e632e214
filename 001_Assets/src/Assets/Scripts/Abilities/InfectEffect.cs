/*
 * Infection marker reported as ConcreteBufType.Infected. Use, Unuse, BufUpdate and OnTerminate are
 * overridden with empty bodies, so none of the base versions run for it.
 */
using UnityEngine;

public class InfectEffect : BaseUnitBufEffect {

    float reducePerc;

    public InfectEffect(float duration, DynamicUnit unit, GameObject prefab) : base(duration, unit, prefab) {
        reducePerc = this.reducePerc;
    }

    public override ConcreteBufType type {
        get {
            return ConcreteBufType.Infected;
        }
    }

    public override void Use() {
    }

    public override void Unuse() {
    }

    public override void BufUpdate() {
    }

    public override void OnTerminate() {
    }
}
