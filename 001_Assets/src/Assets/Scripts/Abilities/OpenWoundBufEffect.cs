/*
 * Open wound buff whose remaining time follows the Seconds values passed to updateEffect rather
 * than a local countdown. The base gets a zero duration and timeLeft starts at the given duration.
 * Each BufUpdate copies the latest stored value into timeLeft without calling the base. On
 * termination the effect's Animator gets the "End" trigger, and the effect object is destroyed
 * once the EffectController reports the animation's end.
 */
using UnityEngine;

public class OpenWoundBufEffect : BaseUnitBufEffect {

    private float _secondsLeft;

    public OpenWoundBufEffect(float duration, DynamicUnit unit, GameObject effectPrefab) 
        : base(0f, unit, effectPrefab)
    {
        _secondsLeft = duration;
        timeLeft = duration;
    }

    public override ConcreteBufType type{
        get {return ConcreteBufType.OpenWoundBuf;}
    }

    public override int abilityId {
        get {
            return (int)AbilityID.openWound;
        }
    }

    public override void OnTerminate() {
        Debug.LogFormat("<b>OnTerminate: {0}</b>", unit.instanceId);
        var effectAnim = effectObject.GetComponent<Animator>();
        effectAnim.SetTrigger("End");
        // GetBehaviour must find an EffectController on this Animator, since its OnEnd is assigned
        // without a check.
        var effectController = effectAnim.GetBehaviour<EffectController>();
        effectController.OnEnd = delegate(AnimatorEventType type) {
            if (type == AnimatorEventType.end) {
                Object.Destroy(effectObject);
            }
        };
    }

    public override void BufUpdate() {
        timeLeft = _secondsLeft;
        Debug.LogFormat("<b>BufUpdate: {0}, {1}</b>", unit.instanceId, _secondsLeft);
    }

    public override void updateEffect(taltalia.abilities.SharedAbilityEffect effect) {
        _secondsLeft = effect.Seconds;
        Debug.LogFormat("<b>updateEffect: {0}, {1}</b>", unit.instanceId, _secondsLeft);
    }
}
