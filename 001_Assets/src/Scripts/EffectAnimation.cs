/*
 * Relays two public calls, DoAction and AnimationComplete, to matching events, and enables the
 * Animator on Start. If destroyOnComplete is set, the object is destroyed after the completion
 * listeners run.
 */
using UnityEngine;

public class EffectAnimation : MonoBehaviour {

	public event EffectAnimationEventHandler OnAnimationComplete;
	public event EffectAnimationEventHandler OnDoingAction;

	public bool destroyOnComplete;
	public string[] states;

	void Start() {
		var animator = GetComponent<Animator>();
		animator.enabled = true;
	}

	public void DoAction() {
		if(OnDoingAction != null) {
			OnDoingAction(this);
		}
	}

	public void AnimationComplete() {
		if(OnAnimationComplete != null) {
			OnAnimationComplete(this);
		}
		if(destroyOnComplete) {
			Destroy(this.gameObject);
		}
	}
}
