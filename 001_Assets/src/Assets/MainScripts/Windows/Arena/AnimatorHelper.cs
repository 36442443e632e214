/*
 * Waits in a coroutine on the given host until layer 0 of the animator has played its current
 * state the given number of times, then calls back. One frame passes before the first check. If
 * the animator is destroyed meanwhile, the loop ends and the callback still runs.
 */
using System;
using System.Collections;
using UnityEngine;

// Calls back when an animator's current state has played the given number of times.
public class AnimatorHelper
{
	public static readonly AnimatorHelper instance = new AnimatorHelper();

	public bool ConsoleDebugEnabled;

	public void WaitOn(MonoBehaviour host, Animator animator, Action onDone, int times)
	{
		host.StartCoroutine(wait(animator, onDone, times));
	}

	private IEnumerator wait(Animator animator, Action onDone, int times)
	{
		yield return null;
		while (animator != null && animator.GetCurrentAnimatorStateInfo(0).normalizedTime < times)
		{
			yield return null;
		}
		if (ConsoleDebugEnabled) Debug.Log("AnimatorHelper: animation done on " + Utils.createFullNameOfObject(animator));
		if (onDone != null) onDone();
	}
}
