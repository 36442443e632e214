/*
 * Shield buff whose constructor sets the unit's onTakeHit to a handler that always returns 0.4,
 * replacing any handlers already assigned.
 */
using UnityEngine;

public class ShieldBufEffect : BaseUnitBufEffect {
    
    public ShieldBufEffect(float duration, DynamicUnit unit, GameObject effectPrefab) : base(duration, unit, effectPrefab) {
        unit.onTakeHit = () => 0.4f;
    }

    public override ConcreteBufType type{
        get {return ConcreteBufType.ShieldBuf;}
    }
}
