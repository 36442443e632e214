using UnityEngine;

/// <summary>
/// While in use, this buff subscribes OnUnitTakeHit to the unit's onTakeHit and unsubscribes on
/// Unuse. The handler returns 1 when a roll of 0 to 99 is at most luckChance and 0 otherwise, so
/// the default of 100 always returns 1. Termination destroys the effect object.
/// </summary>
public class PigLuckEffect : BaseUnitBufEffect {

    float luckChance;

    public PigLuckEffect(float duration, DynamicUnit unit, GameObject effectPrefab, float luckChance = 100) : base(duration, unit, effectPrefab) {
        this.luckChance = luckChance;
    }

    public override ConcreteBufType type{
        get {return ConcreteBufType.PigLuckBuf;}
    }

    public override void Use() {
        base.Use();
        unit.onTakeHit += OnUnitTakeHit;
    }

    public override void Unuse() {
        unit.onTakeHit -= OnUnitTakeHit;
        base.Unuse();
    }

    public override void OnTerminate() {
        Object.Destroy(effectObject);
    }

    private float OnUnitTakeHit() {
        if (Random.Range(0,100) <= luckChance) {
            return 1f;
        }
        return 0f;
    }
}
