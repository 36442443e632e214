/*
 * Runs a chest's coin sequence: it sets the melt animation speed, waits timeToCollect seconds and
 * plays the coin's death state. It raises OnCollectCoin when the coin animator's effect behaviour
 * reports its end event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SundukAnimator : MonoBehaviour {

    public BoxEvent OnCollectCoin;

    public BoxTreasure box;

    public Animator waveAnimator;
    public Animator meltAnimator;

    public Animator coinAnimator;

    public float meltAnimatorSpeed;
    public float timeToCollect;

    IEnumerator Start ()
    {
        meltAnimator.speed = meltAnimatorSpeed;

        yield return new WaitForSeconds(timeToCollect);
        coinAnimator.Play("death");

        coinAnimator.GetBehaviour<EffectController>().OnEnd = delegate(AnimatorEventType type)
        {
            if (type == AnimatorEventType.end && OnCollectCoin != null)
            {
                OnCollectCoin();
            }
        };
    }
}
