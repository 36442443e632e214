/*
 * Animator state behaviour that forwards state enter, update and exit to callbacks registered by
 * state name in Shooters, passing start, update or end. Each call hashes every registered name and
 * compares it with the state's short name hash, so the work per call grows with the number of
 * names.
 */
using System.Collections.Generic;

using UnityEngine;
using taltalia.abilities;
using taltalia.model;
using taltalia.abilities.events;

public class CageEvents : StateMachineBehaviour
{
    /// <summary>
    /// Keys are animator state short names. Each value is invoked while its state is being entered,
    /// updated or exited.
    /// </summary>
    public Dictionary<string, CageAnimatorEvent> Shooters = new Dictionary<string, CageAnimatorEvent>();

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        foreach (string stName in Shooters.Keys)
            if (stateInfo.shortNameHash == Animator.StringToHash(stName))
                Shooters[stName](AnimatorEventType.start);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        foreach (string stName in Shooters.Keys)
            if (stateInfo.shortNameHash == Animator.StringToHash(stName))
                Shooters[stName](AnimatorEventType.update);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        foreach (string stName in Shooters.Keys)
            if (stateInfo.shortNameHash == Animator.StringToHash(stName))
                Shooters[stName](AnimatorEventType.end);
    }

}
