/*
 * Gives the unit an attack-speed effect for the event's duration and shows an effect animator. The
 * animator is hidden at start and hidden again when its EffectController reports leaving an exit
 * or death state.
 */
using taltalia.abilities.events;
using UnityEngine;

public class DefenderAbility : UnitAbility
{
    public Animator effectAnimator;

    float _speedMul;
    
    protected override void OnInitialize()
    {
        base.OnInitialize();

        effectAnimator.gameObject.SetActive(false);
        _speedMul = getCorrectedSpeedMul();
    }

    protected override void OnExecution(AbilityEvent a)
    {
        effectAnimator.gameObject.SetActive(true);
        EffectController ctrl = effectAnimator.GetBehaviour<EffectController>();
        // Reassigned on each execution, since EffectController clears the callback after it fires
        // once.
        ctrl.OnEnd = type =>
            {
                if (type == AnimatorEventType.end)
                    effectAnimator.gameObject.SetActive(false);
            };
        unit.AddEffect(new AttackSpeedupEffect(a.Seconds, unit, _speedMul));
    }
}
