/*
 * Scales a button up while pressed and back down on release by tweening pressIterator between 0
 * and 1 over 0.2 seconds and mapping it to localScale on every tween update. Presses and releases
 * are ignored while an info panel is open.
 */
using UnityEngine;
using Holoville.HOTween;

public class ButtonScaler : MonoBehaviour 
{
	public float pressedScale = 1.1f;
	
	private bool pressed;
	
	private Tweener pressTween;
	/// <summary>
	/// Tweened through the name given to Prop, so renaming the field breaks both tweens.
	/// </summary>
	[HideInInspector]
	public float pressIterator;
	private Transform buttonTransform;
	
	void Start()
	{
		buttonTransform = gameObject.transform;
	}
	
	public void OnButtonDown()
	{
		if(InfoPanelsManager.instance.IsInfoPanel)return;
		pressed = true;
		// Kill the running tween first so a release mid-press does not leave two tweens driving
		// pressIterator.
		if(pressTween != null)
		{
			HOTween.Kill(pressTween);
		}
		TweenParms parms = new TweenParms().Prop("pressIterator", 1f).Ease(EaseType.EaseOutCubic).
			OnUpdate(PressTweenUpdate).OnComplete(PressTweenComplete);
		pressTween = HOTween.To(this, 0.2f, parms);
	}
	
	public void OnButtonUp()
	{
		if(InfoPanelsManager.instance.IsInfoPanel)return;
		pressed = false;
		if(pressTween != null)
		{
			HOTween.Kill(pressTween);
		}
		TweenParms parms = new TweenParms().Prop("pressIterator", 0f).Ease(EaseType.EaseOutCubic).
			OnUpdate(PressTweenUpdate).OnComplete(PressTweenComplete);
		pressTween = HOTween.To(this, 0.2f, parms);
	}
	
	private void PressTweenUpdate()
	{
		// Linear map from pressIterator to scale: with pressedScale 1.1 and pressIterator 0.5 the
		// scale is 1.05 on every axis.
		Vector3 scale = Vector3.one + Vector3.one * (pressedScale - 1) * pressIterator;
		buttonTransform.localScale = scale;
	}
	
	private void PressTweenComplete()
	{
		if(pressTween != null)
		{
			HOTween.Kill(pressTween);
		}
		pressTween = null;
	}
}
