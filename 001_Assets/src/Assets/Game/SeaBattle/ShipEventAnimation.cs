/*
 * Plays a ship's strike or death animation by firing the matching trigger on the assigned
 * Animator, so these trigger names must match the controller.
 */
using UnityEngine;

public class ShipEventAnimation : MonoBehaviour {

    public Ship ship;

    [SerializeField]
    private Animator _animator;

    private readonly string _strikeTrigger = "Strike";
    private readonly string _deathTrigger = "Death";

    public void AttackEntity()
    {
    }

    public void Strike()
    {
        _animator.SetTrigger(_strikeTrigger);
    }

    public void Death()
    {
        _animator.SetTrigger(_deathTrigger);
    }
}
