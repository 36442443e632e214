/*
 * Starts the Animator's Close or Open state and exposes completion events, which CloseComplete and
 * OpenComplete raise. These events let GameUIBackgroundSide learn when each animation has
 * finished.
 */
using UnityEngine;

public delegate void GameUIBackgroundAnimationEventHandler();

public class GameUIBackgroundAnimation : MonoBehaviour
{
	public event GameUIBackgroundAnimationEventHandler OnCloseComplete;

	public event GameUIBackgroundAnimationEventHandler OnOpenComplete;

	public void Close()
	{
		Animator animator = gameObject.GetComponent<Animator>();
		animator.Play("Close");
	}

	public void CloseComplete()
	{
		// Does nothing when no handler is subscribed.
		if (OnCloseComplete != null)
			OnCloseComplete();
	}

	public void Open()
	{
		Animator animator = gameObject.GetComponent<Animator>();
		animator.Play("Open");
	}

	public void OpenComplete()
	{
		if (OnOpenComplete != null)
			OnOpenComplete();
	}
}
