/*
 * Poison buff whose remaining time follows the Seconds values passed to updateEffect. The base
 * gets a zero duration, timeLeft starts at the given duration, and each BufUpdate copies the
 * latest value into timeLeft without calling the base. Termination destroys the effect object.
 */
using UnityEngine;

public class PoisonBufEffect : BaseUnitBufEffect {

    private float _secondsLeft;

    public PoisonBufEffect(float duration, DynamicUnit unit, GameObject effectPrefab) 
        : base(0f, unit, effectPrefab)
    {
        _secondsLeft = duration;
        timeLeft = duration;
    }

    public override ConcreteBufType type{
        get {return ConcreteBufType.PoisonBuf;}
    }

    public override int abilityId {
        get {
            return (int)AbilityID.poison;
        }
    }

    public override void OnTerminate() {
        Object.Destroy(effectObject);
    }
    
    public override void BufUpdate() {
        timeLeft = _secondsLeft;
    }

    public override void updateEffect(taltalia.abilities.SharedAbilityEffect effect) {
        _secondsLeft = effect.Seconds;
    }
}
