/*
 * Drives a dagger's Animator: doEffect activates the object if inactive, sets a countdown from the
 * target's effect seconds and plays the entrance with Attack on. Update counts down and, when the
 * timer reaches or crosses zero, fires Death and registers an end callback that deactivates the
 * object.
 */
using UnityEngine;
using taltalia.abilities;

public class GhostDagger : MonoBehaviour
{
    float _timeLeft = 0;

    public void stopEffect()
    {
        Animator animator = GetComponent<Animator>();
        animator.SetBool("Attack", false);
    }

    public void startEffect()
    {
        Animator animator = GetComponent<Animator>();
        animator.SetBool("Attack", true);
    }

    public void doEffect(UnitStatus target)
    {
        float secondsLeft = target.Effect.Seconds;
        Animator animator = GetComponent<Animator>();
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            _timeLeft = secondsLeft;
            Debug.Log("RESET DEATH");
            // Clears a Death trigger possibly left set by an earlier hide, so it cannot fire after
            // reactivation.
            animator.ResetTrigger("Death");
        }
        
        Debug.Log("ATTACK");
        animator.SetBool("Attack", true);
        animator.Play("entrance");
    }

    void Update()
    {
        float oldTimeLeft = _timeLeft;
        _timeLeft -= Time.deltaTime;
        // A product of zero or below marks reaching or crossing zero: old 0.01, new -0.006 fires,
        // while old -0.5, new -0.52 does not. A starting value of 0 fires on the first frame.
        if (_timeLeft * oldTimeLeft <= 0)
        {
            animatedhide();
        }
    }

    void animatedhide()
    {
        Animator animator = GetComponent<Animator>();
       
        animator.SetTrigger("Death");
        Debug.Log("SET DEATH");
        animator.GetBehaviour<EffectController>().OnEnd = (type) =>
            {
                // If doEffect restarted the timer before the end event, _timeLeft is positive and
                // the dagger stays active.
                if (type == AnimatorEventType.end && _timeLeft <= 0)
                {
                    Debug.Log("DEACTIVATE");
                    gameObject.SetActive(false);
                }
            };
    }
}
