/*
 * Relays the stages of the sea-end animation as events: ShowComplete, AnimationComplete and
 * HideComplete each raise their matching event if it has listeners, and Hide plays the
 * "animBalloonOff" state on the attached Animator.
 */
using UnityEngine;

public class SeaEndAnimation : MonoBehaviour
{
	public event SurrenderAnimationEventHandler OnShowComplete;
	public event SurrenderAnimationEventHandler OnComplete;
	public event SurrenderAnimationEventHandler OnHide;

	void Start ()
	{

	}

	public void ShowComplete()
	{
		if(OnShowComplete != null)
			OnShowComplete();
	}

	public void AnimationComplete()
	{
		if(OnComplete != null)
			OnComplete();
	}

	public void Hide()
	{
		Animator animator = GetComponent<Animator>();
		animator.Play("animBalloonOff");
	}

	public void HideComplete()
	{
		if(OnHide != null)
			OnHide();
	}
}
