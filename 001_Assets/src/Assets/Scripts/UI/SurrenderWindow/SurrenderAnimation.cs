/*
 * Plays a surrender animation state chosen once at start and exposes two events, raised by
 * StartExit and AnimationComplete.
 */
using System;
using UnityEngine;

public class SurrenderAnimation : MonoBehaviour
{
	[HideInInspector]
	public bool isLoss;

	private void Start()
	{
		string stateName = "anim";
		if (isLoss)
		{
			stateName += "6";
		}
		else
		{
			// The integer Random.Range excludes its maximum, so a non-loss plays one of anim1 to
			// anim4. isLoss must be set before Start.
			int variant = UnityEngine.Random.Range(1, 5);
			stateName = stateName + string.Empty + variant;
		}
		Animator component = GetComponent<Animator>();
		component.Play(stateName);
	}

	public void StartExit()
	{
		if (this.OnStartExit != null)
		{
			this.OnStartExit();
		}
	}

	public void AnimationComplete()
	{
		if (this.OnComplete != null)
		{
			this.OnComplete();
		}
	}

	public event SurrenderAnimationEventHandler OnStartExit;

	public event SurrenderAnimationEventHandler OnComplete;
}
