/*
 * Animator behaviour that calls OnEnd with an end event when a state named "exit" or "death" is
 * left, then clears OnEnd so each assigned callback runs once.
 */
using UnityEngine;
using taltalia.abilities;

public class EffectController : StateMachineBehaviour
{
    public UnitAnimatorEvent OnAction;
    public UnitAnimatorEvent OnEnd;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("exit") || stateInfo.IsName("death"))
        {
            if (OnEnd != null)
            {
                OnEnd(AnimatorEventType.end);
                OnEnd = null;
            }
        }
    }
}
