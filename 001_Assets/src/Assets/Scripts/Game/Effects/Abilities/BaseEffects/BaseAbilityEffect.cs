/*
 * Extends BaseEffect with an Animator and an animation helper: Play also fires the "play" trigger,
 * Disable jumps straight to the "disable" state, and the helper's start and finish events call
 * virtual hooks that subclasses override. The delegate subscriptions made in Awake are removed
 * again in OnDestroy.
 */
using UnityEngine;

public class BaseAbilityEffect : BaseEffect
{
	[SerializeField]
    protected AbilityType _type;

    [SerializeField]
    protected Animator _animator; 

    [SerializeField]
    protected AbilityEffectAnimationHelper _animationHelper;

    public AbilityType type
    {
		get { return _type; }
	}

    public bool LoopAbility { get; protected set; }

	protected override void Awake()
	{
		base.Awake();

		_animationHelper.onStart += OnAnimStart;
		_animationHelper.onFinish += OnAnimFinish;

        typeDescription = type.ToString();
	}

	public override void Play(object additionallyData)
	{		
		base.Play(additionallyData);
		_animator.SetTrigger("play");
	}

	public override void Disable()
	{
		_animator.Play("disable");
	}

	protected void ToggleObjState()
	{
		_obj.SetActive(!_obj.activeSelf);
	}

	protected virtual void OnAnimStart()
	{
	}

	protected virtual void OnAnimFinish()
	{
	}

	protected virtual void OnDestroy()
	{
		_animationHelper.onStart -= OnAnimStart;
		_animationHelper.onFinish -= OnAnimFinish;
	}
}
