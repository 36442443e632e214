/*
 * Stun buff that stops the unit as soon as it is constructed. Termination resets the unit and
 * sends "End" to the effect's Animator. If an EffectController is present, the effect object is
 * destroyed when the controller reports the end of the animation; otherwise it is destroyed right
 * away.
 */
using UnityEngine;

public class StunBufEffect : BaseUnitBufEffect {

    public StunBufEffect(float duration, DynamicUnit unit, GameObject effectObject) 
        : base(duration, unit, effectObject)
    {
        unit.stopUnit();
    }

    public override ConcreteBufType type {
        get {
            return ConcreteBufType.StunBuf;
        }
    }

    public override int abilityId {
        get {
            return (int)AbilityID.stunTurtle;
        }
    }

    public override void OnTerminate() {
        unit.resetUnit();
        var effectAnim = effectObject.GetComponent<Animator>();
        effectAnim.SetTrigger("End");
        var effectController = effectAnim.GetBehaviour<EffectController>();
        if (effectController) {
            effectController.OnEnd = delegate(AnimatorEventType type) {
                if (type == AnimatorEventType.end) {
                    Object.Destroy(effectObject);
                }
            };
        } else {
            Object.Destroy(effectObject);
        }
    }
}
