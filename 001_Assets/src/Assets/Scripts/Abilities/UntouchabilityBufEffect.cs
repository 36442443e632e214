/*
 * A timed buff on a unit that reports the Untouchability buff type.
 */
using UnityEngine;
public class UntouchabilityBufEffect : BaseUnitBufEffect {

    public UntouchabilityBufEffect(float duration, DynamicUnit unit) : base(duration, unit) {

    }

    public override ConcreteBufType type{
        get {return ConcreteBufType.Untouchability;}
    }
}
