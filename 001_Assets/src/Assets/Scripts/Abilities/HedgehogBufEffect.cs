/*
 * Hedgehog buff that stores an attack colour and zeroes its remaining time before the base Use
 * runs.
 */
using UnityEngine;

public class HedgehogBufEffect : BaseUnitBufEffect {

    Hadgehog.HadgehogAttackColor color;
    public HedgehogBufEffect(Hadgehog.HadgehogAttackColor color, float duration, DynamicUnit unit, GameObject effectPrefab) 
        : base(duration, unit, effectPrefab) {

        this.color = color;
    }

    public override void Use() {
        timeLeft = 0f;
        base.Use();
    }
}
