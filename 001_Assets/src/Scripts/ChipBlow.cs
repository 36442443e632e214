/*
 * Pooled visual effect for a blown chip: hidden on Awake, shown at a position with an optional
 * delay and a kind-specific sound, and optionally moved by a bouncing fall tween. It forwards the
 * wrapped EffectAnimation's action and completion events with itself as the sender, and
 * deactivates itself when the animation completes so a pool can reuse it.
 */
using UnityEngine;
using Holoville.HOTween;

public class ChipBlow : MonoBehaviour {

	public event  ChipBlowEventHandler OnDoingAction;
	public event  ChipBlowEventHandler OnAnimationComplete;

	public ChipKindLocal kind;
	public EffectAnimation effectAnimation;
	[HideInInspector]
	public Transform blowTransform;
	[HideInInspector]
	public GameObject blowObject;
	[HideInInspector]
	public int bonusLevel;
	[HideInInspector]
	public int variant;

	float startTime;
	Tweener fallTween;

	void Awake() {
		blowTransform = transform;
		blowObject = gameObject;
		effectAnimation.OnDoingAction += OnEffectDoingAction;
		effectAnimation.OnAnimationComplete += OnEffectAnimationComplete;
		// Instances start inactive until ShowAt is called.
		blowObject.SetActive(false);
	}

	public void ShowAt(Vector3 pos, float delay = 0) {
		blowTransform.localPosition = pos;
		// Cancelling first means a repeated call replaces any pending delayed show, so the object
		// appears only once, after the latest delay.
		CancelInvoke("DeferredShow");
		if(delay == 0) {
			DeferredShow();
		} else {
			Invoke ("DeferredShow", delay);
		}
	}

	void DeferredShow() {
		blowObject.SetActive(true);
		// Kinds not listed here show silently.
		switch(kind){
			case ChipKindLocal.Arrow: 
				playBonusSound(SoundID.chipArrow); 
				break;
			case ChipKindLocal.Bomb:
				playBonusSound(SoundID.chipBomb);
				break;
			case ChipKindLocal.Hammer:
				playBonusSound(SoundID.chipHammer);
				break;
			case ChipKindLocal.Lightning:
				playBonusSound(SoundID.chipLightning);
				break;
			case ChipKindLocal.BonusDreaminess:
				playBonusSound(SoundID.chipMuse);
				break;
			case ChipKindLocal.BonusChest:
				playBonusSound(SoundID.chipChest);
				break;
			}
	}

	void playBonusSound(SoundID soundId) {
		SoundManager.instance.playEffect(soundId);
	}

	public void Hide() {
		CancelInvoke("DeferredShow");
		blowObject.SetActive(false);
	}

	/// <summary>
	/// Any running fall is killed first, so only one tween ever moves this transform; the fall
	/// lasts 0.75 s plus the delay.
	/// </summary>
	public void FallTo(Vector3 pos, float delay = 0) {
		CancelFall();
		var tweenParams = new TweenParms ();
		tweenParams.Prop("localPosition", pos);
		tweenParams.Ease(EaseType.EaseOutBounce);
		tweenParams.Delay(delay);
		tweenParams.OnComplete(FallComplete);
		fallTween = HOTween.To(blowTransform, 0.75f, tweenParams);
	}

	void FallComplete() {
		CancelFall();
	}

	public void CancelFall() {
		if (fallTween != null) {
			HOTween.Kill (fallTween);
		}
		// Cleared even when no tween exists, so FallTo and later CancelFall calls always see a
		// clean state.
		fallTween = null;
	}

	void OnEffectDoingAction (EffectAnimation effectAnimation)
	{
		if(OnDoingAction != null) {
			OnDoingAction(this);
		}
	}

	void OnEffectAnimationComplete (EffectAnimation effectAnimation)
	{
		// Deactivated before listeners run, so a listener that reuses this blow at once finds it
		// already hidden.
		blowObject.SetActive(false);
		if(OnAnimationComplete != null) {
			OnAnimationComplete(this);
		}
	}
}
